/*
 * Bundles one player's summary data: several value strings, two lists of MentuCode rows and an
 * IsAddMenpai flag. Every property stores and returns its field unchanged; nothing derives
 * ChajuNeili from the other values or ties MentuCount to MentuList's length, so whoever fills this
 * object must keep them consistent.
 */
using System.Collections.Generic;

public class MyMenpaiInfo {

    string mentuCount;
    string getNeiliValue;
    string rankMenpai;
    string lastMonthAllNeili;
    string chajuNeili;
    string lastMonthMyNeili;
    List<MentuCode> mentuList;
    /// <summary>
    /// Same element type as mentuList but a separate list; the two are filled independently.
    /// </summary>
    List<MentuCode> menpaiList;
    /// <summary>
    /// A bool, so it defaults to false until set, unlike the string fields, which default to null.
    /// </summary>
    bool isAddMenpai;

    public string MentuCount {
        get {
            return mentuCount;
        }

        set {
            mentuCount = value;
        }
    }

    public string GetNeiliValue {
        get {
            return getNeiliValue;
        }

        set {
            getNeiliValue = value;
        }
    }

    public string RankMenpai {
        get {
            return rankMenpai;
        }

        set {
            rankMenpai = value;
        }
    }

    public string LastMonthAllNeili {
        get {
            return lastMonthAllNeili;
        }

        set {
            lastMonthAllNeili = value;
        }
    }

    public string LastMonthMyNeili {
        get {
            return lastMonthMyNeili;
        }

        set {
            lastMonthMyNeili = value;
        }
    }

    public List<MentuCode> MentuList {
        get {
            return mentuList;
        }

        set {
            mentuList = value;
        }
    }

    public List<MentuCode> MenpaiList {
        get {
            return menpaiList;
        }

        set {
            menpaiList = value;
        }
    }

    public string ChajuNeili {
        get {
            return chajuNeili;
        }

        set {
            chajuNeili = value;
        }
    }

    public bool IsAddMenpai {
        get {
            return isAddMenpai;
        }

        set {
            isAddMenpai = value;
        }
    }
}
