/*
 * Pairs a Menpai string with its GxValue string; both are stored and returned unchanged, with no
 * parsing.
 */
using UnityEngine;


public class MenpaiGxCode {
    string menpai;
    string gxValue;
    public string Menpai {
        get {
            return this.menpai;
        }

        set {
            this.menpai = value;
        }
    }

    public string GxValue {
        get {
            return gxValue;
        }

        set {
            gxValue = value;
        }
    }
}
