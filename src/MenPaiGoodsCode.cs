/*
 * Groups a list of GoodsCode entries under a Menpai string; the list is null until assigned and is
 * returned by reference.
 */
using System.Collections.Generic;

public class MenPaiGoodsCode {
    string menpai;
    List<GoodsCode> goodsList;
    public string Menpai {
        get {
            return this.menpai;
        }

        set {
            this.menpai = value;
        }
    }

    public List<GoodsCode> GoodsList {
        get {
            return goodsList;
        }

        set {
            goodsList = value;
        }
    }
}
