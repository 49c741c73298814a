/*
 * Carries name, mobile, address and beizhuInfo strings through plain get/set properties with no
 * checks, so any value, null included, is stored and returned unchanged.
 */
using UnityEngine;

public class AddressCode {
    string name;
    string mobile;
    string address;
    string beizhuInfo;
    public string Name {
        get {
            return name;
        }

        set {
            name = value;
        }
    }

    public string Mobile {
        get {
            return mobile;
        }

        set {
            mobile = value;
        }
    }

    public string Address {
        get {
            return address;
        }

        set {
            address = value;
        }
    }

    public string BeizhuInfo {
        get {
            return beizhuInfo;
        }

        set {
            beizhuInfo = value;
        }
    }
}
