/*
 * Holds an id and value string pair. Its only constructor requires both, and the Value setter
 * needs this.value because the setter's implicit parameter is also named value.
 */
using UnityEngine;

public class NeiliCode {

    string id;
    string value;

    public NeiliCode(string id, string value) {
        Id = id;
        Value = value;
    }

    public string Id {
        get {
            return id;
        }

        set {
            id = value;
        }
    }

    public string Value {
        get {
            return value;
        }

        set {
            this.value = value;
        }
    }
}
