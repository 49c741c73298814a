/*
 * Holds one row of seven string fields for a list entry; MyMenpaiInfo keeps two lists of this
 * type. Values stay strings even where they look numeric, such as Level or TudiCount, so sorting
 * or summing needs parsing by the caller. The setters only store, so null and empty strings pass
 * through.
 */
using UnityEngine;

public class MentuCode {
    string level;
    string name;
    string shopZhenqi;
    string tudiCount;
    string suozhenqi;
    string suoneili;
    string zhiwei;

    public string Level {
        get {
            return level;
        }

        set {
            level = value;
        }
    }

    public string Name {
        get {
            return name;
        }

        set {
            name = value;
        }
    }

    public string ShopZhenqi {
        get {
            return shopZhenqi;
        }

        set {
            shopZhenqi = value;
        }
    }

    public string TudiCount {
        get {
            return tudiCount;
        }

        set {
            tudiCount = value;
        }
    }

    public string Zhiwei {
        get {
            return zhiwei;
        }

        set {
            zhiwei = value;
        }
    }

    public string Suozhenqi {
        get {
            return suozhenqi;
        }

        set {
            suozhenqi = value;
        }
    }

    public string Suoneili {
        get {
            return suoneili;
        }

        set {
            suoneili = value;
        }
    }
}
