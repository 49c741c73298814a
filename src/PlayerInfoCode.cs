/*
 * Pairs an integer code with a string id; the empty constructor leaves 0 and null.
 */
using UnityEngine;

public class PlayerInfoCode  {

    public int code;
    public string id;

    public PlayerInfoCode() {

    }

    public PlayerInfoCode(int code,string id) {
        this.code = code;
        this.id = id;
    }
}
