/*
 * Holds three UI strings for a market price entry, each a plain get/set property over a private
 * field with no checks, so any of them may be null.
 */
using UnityEngine;
/// <summary>
/// 市场价格项目基础类
/// </summary>
public class MarketValue  {

    public MarketValue() { }

    string price1text;
    string price2text;
    string uptext;
    //区域的价格文本
    public string Price1text {
        get { return price1text; }
        set { price1text = value; }
    }
    //机会宝箱的个数
    public string Price2text {
        get { return price2text; }
        set { price2text = value; }
    }
    /// <summary>
    /// 上次奖励时的文本
    /// </summary>
    public string Uptext {
        get { return uptext; }
        set { uptext = value; }
    }


}
