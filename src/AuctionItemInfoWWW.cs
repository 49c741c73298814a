/*
 * Fetches auction item details and submits bids over HTTP POST, turning the JSON replies into
 * AuctionItemInfoCode messages for the UI area. Loading an item stores its id in currentGoodId,
 * posts the token and id, and dispatches the full detail set. A bid posts the amount with that
 * stored id. It dispatches either the refreshed bid records or the server's msg, then posts the
 * detail request again and dispatches only the new price and total bid count. Both sequences run
 * between WaitPanel Open and Close.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Network side of the auction detail page. AuctionItemInfo loads an item by id.
/// UpdateAuctionItemInfo submits a bid for the item loaded last.
/// </summary>
public class AuctionItemInfoWWW : WWWBase {

    /// <summary>
    /// 竞拍的商品ID .在竞拍操作的时候提交数据需要用到
    /// </summary>
    private string currentGoodId;
    /// <summary>
    /// 当前竞拍的价格
    /// </summary>
    private string currentPrice;


    public AuctionItemInfoWWW() {

    }

    private void Awake() {
        Bind(new int[] { WWWEvent.AuctionItemInfo, WWWEvent.UpdateAuctionItemInfo });
    }
  
    public override void Execute(int eventCode, object message) {
        switch (eventCode) {
            case WWWEvent.AuctionItemInfo:
                // This is the only id later bids use, so UpdateAuctionItemInfo requires a prior
                // AuctionItemInfo. The message must be a numeric string, or int.Parse throws.
                currentGoodId = message.ToString();
                StartCoroutine(GetData(int.Parse(message.ToString())));
                break;
            case WWWEvent.UpdateAuctionItemInfo:
                // The message is the bid amount as text; it is posted as is, without parsing.
                StartCoroutine(SendPrice(message.ToString()));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Runs the detail request as a nested coroutine, so the WaitPanel closes only after that
    /// request has finished, whether the reply was parsed or only an error was logged.
    /// </summary>
    IEnumerator GetData(int id) {
        WaitPanel.Instance.Open();
        yield return StartCoroutine(GetAuctionItemData(id));
        WaitPanel.Instance.Close();
    }

    /// <summary>
    /// Waits for the bid request to finish before re-querying, so the refreshed price and count
    /// come after it. The re-query runs even when the bid was refused or hit a network error.
    /// </summary>
    IEnumerator SendPrice(string price) {
        WaitPanel.Instance.Open();
        yield return StartCoroutine(UpdateAuctionItemData(price));
        yield return StartCoroutine(GetAuctionPriceCount(int.Parse(currentGoodId)));
        WaitPanel.Instance.Close();
    }


    /// <summary>
    /// Posts the same id request as GetAuctionItemData but reads only goods_info.bid_price and
    /// totalRecordTimes, dispatching them as AuctionAllPriceCount with the other message fields
    /// left unset.
    /// </summary>
    IEnumerator GetAuctionPriceCount(int id) {
        // Yielding 0 waits one frame before the request is built.
        yield return 0;
        WWWForm wwwFrom = new WWWForm();
        wwwFrom.AddField("token", PlayerPrefs.GetString("LocalToken"));
        wwwFrom.AddField("id", id);
        WWW www = new WWW(UrlPath.AuctionItemInfo, wwwFrom);
        yield return www;

        // On a network error only a log entry is written and no UI event is dispatched.
        if (www.error != null) {
            Debug.LogError("竞拍详情页：" + www.error);
        }
        else {
            JsonReader reader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(reader);
            AuctionItemInfoCode message = new AuctionItemInfoCode();
            message.CurrentPrice = data["result"]["goods_info"]["bid_price"].ToString();
            message.AllAuctionCount = data["result"]["totalRecordTimes"].ToString();
            Dispatch(AreaCode.UI, UIEvent.AuctionAllPriceCount, message);

        }
    }



    IEnumerator GetAuctionItemData(int id) {
        yield return 0;
        WWWForm wwwFrom = new WWWForm();
        wwwFrom.AddField("token", PlayerPrefs.GetString("LocalToken"));
        wwwFrom.AddField("id", id);
        WWW www = new WWW(UrlPath.AuctionItemInfo, wwwFrom);
        yield return www;

        if (www.error != null) {
            Debug.LogError("竞拍详情页：" + www.error);
        }
        else {
            JsonReader reader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(reader);
            AuctionItemInfoCode message = new AuctionItemInfoCode();
            message.Name = data["result"]["goods_info"]["name"].ToString();
            message.Image = data["result"]["goods_info"]["cover_path"].ToString();
            message.CurrentPrice = data["result"]["goods_info"]["bid_price"].ToString();
            message.PriceCount = data["result"]["userRecordTimes"].ToString();
            message.AllAuctionCount = data["result"]["totalRecordTimes"].ToString();
            message.ItemJieshao = data["result"]["goods_info"]["description"].ToString();
            message.PerPrice = data["result"]["goods_info"]["bid_price_increase"].ToString();
            // Each bid record becomes a three-string list in the fixed order mobile, create_time,
            // money. For example, two records yield a two-entry list of such triples, and an empty
            // bidRecord array yields an empty list.
            List<List<string>> lastPriceList = new List<List<string>>();
            for (int i = 0; i < data["result"]["bidRecord"].Count; i++) {
                List<string> list = new List<string>();
                list.Add(data["result"]["bidRecord"][i]["mobile"].ToString());
                list.Add(data["result"]["bidRecord"][i]["create_time"].ToString());
                list.Add(data["result"]["bidRecord"][i]["money"].ToString());
                lastPriceList.Add(list);
            }
            message.PriceList = lastPriceList;
            Dispatch(AreaCode.UI, UIEvent.AuctionItemInfo, message);
        }
    }
    IEnumerator UpdateAuctionItemData(string price) {
        yield return 0;

        WWWForm wwwFrom = new WWWForm();
        wwwFrom.AddField("token", PlayerPrefs.GetString("LocalToken"));
        wwwFrom.AddField("money", price);
        // The id comes from the last AuctionItemInfo event, not from the caller of this method.
        wwwFrom.AddField("id", currentGoodId);
        WWW www = new WWW(UrlPath.UpdateAuctionInfo, wwwFrom);
        yield return www;

        if (www.error != null) {
            Debug.LogError("竞拍详情页：" + www.error);
        }
        else {
            JsonReader reader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(reader);
            AuctionItemInfoCode message = new AuctionItemInfoCode();
            // Status "1" means the bid was accepted, and only the bid records are sent back under
            // UpdateAucitonInfo. Any other status forwards the server's msg string under
            // UIEvent.Test instead of an AuctionItemInfoCode.
            if (data["status"].ToString().Equals("1")) {
                List<List<string>> lastPriceList = new List<List<string>>();
                for (int i = 0; i < data["result"]["bidRecord"].Count; i++) {
                    List<string> list = new List<string>();
                    list.Add(data["result"]["bidRecord"][i]["mobile"].ToString());
                    list.Add(data["result"]["bidRecord"][i]["create_time"].ToString());
                    list.Add(data["result"]["bidRecord"][i]["money"].ToString());
                    lastPriceList.Add(list);
                }
                message.PriceList = lastPriceList;
                Dispatch(AreaCode.UI, UIEvent.UpdateAucitonInfo, message);
            }
            else {
                Dispatch(AreaCode.UI, UIEvent.Test, data["msg"].ToString());
            }
        }
    }



}
