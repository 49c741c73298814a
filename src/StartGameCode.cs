/*
 * Pairs an integer code with the rId string; the empty constructor leaves both unset.
 */
using UnityEngine;

public class StartGameCode {
    public int code;
    public string rId;

    public StartGameCode() {

    }

    public StartGameCode(int code, string rId) {
        this.code = code;
        this.rId = rId;
    }
}
