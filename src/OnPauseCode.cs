/*
 * Carries a code and a string id as public fields.
 */
using UnityEngine;

public class OnPauseCode {

    public int code;
    public string id;

    public OnPauseCode() {
    }

    public OnPauseCode(int code, string id) {
        this.code = code;
        this.id = id;
    }
}
