/*
 * Carries a code, a player id and rId as public fields, set by the three-argument constructor or
 * directly.
 */
using UnityEngine;

public class KickedOutPlayerCode {

    public int code;
    public string id;
    public string rId;

    public KickedOutPlayerCode() {
    }

    public KickedOutPlayerCode(int code, string id, string rId) {
        this.code = code;
        this.id = id;
        this.rId = rId;
    }
}
