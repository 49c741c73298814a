/*
 * Carries a result code and a string id; the fields may also be set directly after the empty
 * constructor.
 */
using UnityEngine;

public class MyCombatResultCode {

    public int code;
    public string id;

    public MyCombatResultCode()
    {
    }

    public MyCombatResultCode(int code, string id)
    {
        this.code = code;
        this.id = id;
    }
}
