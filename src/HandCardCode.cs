/*
 * Carries a code, id, hand string and rId; the constructor's rid parameter fills rId, and the
 * empty constructor leaves all at defaults.
 */
using UnityEngine;

public class HandCardCode{

    public int code;
    public string id;
    public string hand;
    public string rId;

    public HandCardCode() {
    }

    public HandCardCode(int code, string id, string hand,string rid) {
        this.code = code;
        this.id = id;
        this.hand = hand;
        rId = rid;
    }
}
