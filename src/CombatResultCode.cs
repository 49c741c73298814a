/*
 * Carries a result code and a string id; the empty constructor leaves them at 0 and null.
 */
using UnityEngine;

public class CombatResultCode {

    public int code;
    public string id;

    public CombatResultCode() {
    }

    public CombatResultCode(int code, string id) {
        this.code = code;
        this.id = id;
    }
}
