/*
 * Carries a code, an id and a pour type string; the empty constructor leaves the fields at 0 and
 * null.
 */
using UnityEngine;

public class FastMatchingCode {

    public int code;
    public string id;
    public string pourtype;

    public FastMatchingCode() {
    }

    public FastMatchingCode(int code, string id, string pourtype) {
        this.code = code;
        this.id = id;
        this.pourtype = pourtype;
    }
}
