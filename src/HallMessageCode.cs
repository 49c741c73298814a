/*
 * Carries a code and a string id as public fields, set together by the constructor or left at 0
 * and null.
 */
using UnityEngine;

public class HallMessageCode {

    public int code;
    public string id;

    public HallMessageCode() {
    }

    public HallMessageCode(int code, string id) {
        this.code = code;
        this.id = id;
    }
}
