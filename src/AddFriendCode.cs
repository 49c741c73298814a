/*
 * Holds a code number, an id and a friend id as public fields, filled either by the three-argument
 * constructor or one field at a time after the empty one.
 */
using UnityEngine;

public class AddFriendCode {

    public int code;
    public int id;
    public string friendId;

    public AddFriendCode() {
    }

    public AddFriendCode(int code, int id, string friendId) {
        this.code = code;
        this.id = id;
        this.friendId = friendId;
    }
}
