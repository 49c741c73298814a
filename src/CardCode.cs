/*
 * Builds, per instance, a dictionary mapping five single-letter keys to one-character labels; Add
 * throws if a key repeats.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardCode {
    public Dictionary<string, string> CardDic;

    public CardCode() {
        CardDic = new Dictionary<string, string>();
        CardDic.Add("J", "金");
        CardDic.Add("M", "木");
        CardDic.Add("S", "水");
        CardDic.Add("H", "火");
        CardDic.Add("T", "土");
    }

}
