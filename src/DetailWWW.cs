/*
 * Requests one item's details by id when GetQianggouItemInfo arrives, and keeps the wait overlay
 * open for the whole request. A reply with status 1 is mapped into a new QiangGouItemModel, stored
 * in model and dispatched to the UI. A transport error or any other status is shown as a prompt
 * instead. The static _instance points at the DetailWWW whose Awake ran last.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// Fetches one item's details and hands them to DetailPanel as UIEvent.GetQiangGouItemInfo.
/// </summary>
public class DetailWWW : WWWBase
{
    public static DetailWWW _instance;
    public QiangGouItemModel model;
    private void Awake()
    {
        _instance = this;
        Bind(WWWEvent.GetQianggouItemInfo);
    }
    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.GetQianggouItemInfo:
                // The message must be the goods id as a boxed int.
                StartCoroutine(LoadInfo((int)message));
                break;
        }
    }
    IEnumerator LoadInfo(int goodsId)
    {
        WaitPanel.Instance.Open();
        yield return StartCoroutine(GetItemInfo(goodsId));
        WaitPanel.Instance.Close();
    }
    /// <summary>
    /// 获取单品详情
    /// </summary>
    IEnumerator GetItemInfo(int goodsId)
    {
        WWWForm wwwData = new WWWForm();
        wwwData.AddField("goods_id", goodsId);
        // The token saved in PlayerPrefs under LocalToken identifies the player; if the key is
        // missing, an empty string is sent.
        wwwData.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW("https://game-api.example/api.php/Yiyuan/get_yyg_goods.html", wwwData);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("获取商品详情：" + www.error);
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "获取商品详情失败！" + www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData jd = JsonMapper.ToObject(reader);
            // The int cast requires status to arrive as a JSON integer; a status sent as a string
            // throws here.
            if ((int)jd["status"] == 1)
            {
                model = new QiangGouItemModel();
                model.Id = (int)jd["result"]["goodsInfo"]["id"];
                model.ItemName = (jd["result"]["goodsInfo"]["name"]).ToString();
                model.ItemSpriteUrl = (jd["result"]["goodsInfo"]["cover_path"]).ToString();
                model.Num = (int)jd["result"]["goodsInfo"]["num"];
                // The price field serves both as the total count and, multiplied by num, as the
                // item value. For example, price 200 and num 5 give ItemPrice 1000 and AllCount
                // 200.
                model.ItemPrice = (int)jd["result"]["goodsInfo"]["price"] * (int)jd["result"]["goodsInfo"]["num"];
                model.AllCount = (int)jd["result"]["goodsInfo"]["price"];
                model.ResidueCount = (int)jd["result"]["goodsInfo"]["remain_sum"];
                model.AlreadyCount = (model.AllCount - model.ResidueCount);
                // Rounds the sold fraction to four decimals through a string: 150 sold out of 200
                // gives 0.75, and 1 out of 3 gives 0.3333.
                model.Progress = float.Parse((((float)(model.AllCount - model.ResidueCount)) / ((float)model.AllCount)).ToString("F4"));

                Dispatch(AreaCode.UI, UIEvent.GetQiangGouItemInfo, model);
            }
            else
            {
                Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, (jd["msg"]).ToString());
            }
        }
    }
}
