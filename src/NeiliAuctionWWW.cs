/*
 * Requests the auction goods list and the user's wes balance with the stored token. Each goods row
 * becomes an AuctionCode whose FixedTime is a count of seconds to its start or its end, chosen by
 * is_start. Both requests run in parallel on enable, and again on each CountDownListener event.
 * getNeiliInfo also writes the balance into PlayerInfoStatus.userinfo.Wes, which is state shared
 * with the rest of the program. Each coroutine disposes its WWW at the end, after the error branch
 * or the parse branch.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using System;

/// <summary>
/// Loads the auction list and the player's wes balance on enable, and again on each
/// CountDownListener event.
/// </summary>
public class NeiliAuctionWWW : WWWBase
{
    void Awake()
    {
        Bind(WWWEvent.CountDownListener);
    }

    void OnEnable()
    {
        StartCoroutine(getNeiliInfo());
        StartCoroutine(GetAuctionData());
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.CountDownListener:
                {
                    // Each event starts two new requests regardless of any still running, and
                    // every one that succeeds dispatches its own result.
                    StartCoroutine(GetAuctionData());
                    StartCoroutine(getNeiliInfo());
                    break;
                }
        }
    }
    /// <summary>
    /// 获取竞拍数据
    /// </summary>
    /// <returns></returns>
    IEnumerator GetAuctionData()
    {

        WWWForm wwwFrom = new WWWForm();
        wwwFrom.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW(HttpUrlDefine.HttpUrl + "index/get_bid_good_list.html", wwwFrom);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("竞拍信息：" + www.error);
        }
        else
        {
            JsonReader jr = new JsonReader(www.text);
            JsonData response = JsonMapper.ToObject(jr);
            List<AuctionCode> list = new List<AuctionCode>();
            if (response["status"].ToString().Equals("1"))
            {
                for (int i = 0; i < response["result"]["goods_list"].Count; i++)
                {
                    AuctionCode code = new AuctionCode();
                    code.Bid_price_increase = response["result"]["goods_list"][i]["bid_price"].ToString();
                    code.Price = response["result"]["goods_list"][i]["price"].ToString();
                    code.Name = response["result"]["goods_list"][i]["name"].ToString();
                    code.StartTime = response["result"]["goods_list"][i]["bid_start_time"].ToString();
                    code.EndTime = response["result"]["goods_list"][i]["bid_end_time"].ToString();
                    code.AuctionSuccessUserName = response["result"]["goods_list"][i]["nickname"].ToString();
                    string result = response["result"]["goods_list"][i]["is_start"].ToString();
                    // is_start "0" counts down to bid_start_time and "1" to bid_end_time; "2" sets
                    // no FixedTime, and any other value leaves both FixedTime and Is_Start unset.
                    if (result.Equals("0"))
                    {
                        code.FixedTime = countDown(code.StartTime);
                        code.Is_Start = "0";
                    }
                    else if (result.Equals("1"))
                    {
                        code.FixedTime = countDown(code.EndTime);
                        code.Is_Start = "1";
                    }
                    else if (result.Equals("2"))
                    {
                        code.Is_Start = "2";
                    }

                    // int.Parse throws on a non-integer id, which stops the coroutine before the
                    // list is dispatched.
                    code.Id = int.Parse(response["result"]["goods_list"][i]["id"].ToString());
                    code.Image = response["result"]["goods_list"][i]["cover_path"].ToString();
                    list.Add(code);
                }
                Dispatch(AreaCode.UI, UIEvent.AuctionInfo, list);

                // The ad text is sent only with a successful list, right after it.
                Dispatch(AreaCode.UI, UIEvent.ShowStr, response["result"]["ad"].ToString());
            }
        }
        www.Dispose();
    }

    /// <summary>
    /// Returns the whole seconds between now and targetTime as an absolute value, so a time in the
    /// past also gives a positive count; fractions of a second are dropped.
    /// </summary>
    private long countDown(string targetTime)
    {
        long countdown = 0;
        DateTime dCur = DateTime.Parse(targetTime);  //转成本机时区时间
        TimeSpan tsNow = new TimeSpan(DateTime.Now.Ticks);
        TimeSpan tsTarget = new TimeSpan(dCur.Ticks);
        var ts1 = tsNow.Subtract(tsTarget).Duration();
        // Example: a target 1 day, 2 h, 3 min and 4 s away gives ((1*24+2)*60+3)*60+4 = 93784.
        countdown = ((ts1.Days * 24 + ts1.Hours) * 60 + ts1.Minutes) * 60 + ts1.Seconds;

        return countdown;
    }

    IEnumerator getNeiliInfo()
    {
        WWWForm wwwFrom = new WWWForm();
        wwwFrom.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW(HttpUrlDefine.HttpUrl + "index/get_user_info.html", wwwFrom);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("竞拍信息：" + www.error);
        }
        else
        {
            JsonReader jr = new JsonReader(www.text);
            JsonData response = JsonMapper.ToObject(jr);
            UserInfo info = new UserInfo();
            if (response["status"].ToString().Equals("1"))
            {
                // The wes balance goes into MakiValue and is copied to the shared
                // PlayerInfoStatus.userinfo.Wes before the UI is told.
                info.MakiValue = response["result"]["wes"].ToString();
                PlayerInfoStatus.userinfo.Wes = info.MakiValue;
                Dispatch(AreaCode.UI, UIEvent.NeiliInfoShow, info);
            }
        }
        www.Dispose();
    }
}
