/*
 * Fetches the home screen's data from the game server and hands parsed results to the UI area
 * through Dispatch. On each enable, GetInfo runs five requests one after another behind the wait
 * panel. GetMarketing asks for market prices again every 30 seconds until OnDisable cancels it.
 * Execute turns the four bound event codes into coroutines that collect one neili entry, collect
 * several by ids, refresh the collectable count and refresh prices. Every request except the
 * market-price one posts the token stored under "LocalToken", so login must have saved it first.
 * Most replies are acted on only when "status" reads "1".
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using LitJson;
using System.Globalization;

/// <summary>
/// 首页网络模块
/// </summary>
public class HomeWWW : WWWBase
{
    ResourceRequest resourceRequest;
    /// <summary>
    /// 注册事件
    /// </summary>
    void Awake()
    {
        // These are the four codes Execute's switch handles; each one starts a coroutine.
        Bind(WWWEvent.GainNeili, WWWEvent.GetNeiliCount, WWWEvent.GetAllNeili, WWWEvent.GetMarketValue);
    }
    void OnEnable()
    {
        // Runs on every enable, so reopening the home screen fetches everything again.
        StartCoroutine(GetInfo());
        // The first call comes after 0.03 seconds and then every 30 seconds. The method is found
        // by its name string, so renaming GetMarketing breaks both this line and the CancelInvoke
        // in OnDisable without a compile error.
        InvokeRepeating("GetMarketing", 0.03f, 30f);
    }

    void GetMarketing()
    {
        // Goes out through the WWW area with a code this class is bound to, and Execute answers it
        // by starting GetMarketValue; the 0 message is never read.
        Dispatch(AreaCode.WWW, WWWEvent.GetMarketValue, 0);
    }

    void OnDisable()
    {
        // Must use the same name string as InvokeRepeating, or the 30-second refresh keeps running
        // while the screen is hidden.
        CancelInvoke("GetMarketing");
    }

    /// <summary>
    /// T执行事件并传入对应事件
    /// </summary>
    /// <param name="eventCode"></param>
    /// <param name="message"></param>
    public override void Execute(int eventCode, object message)
    {
        // The message type depends on the case. GainNeili needs a List<object> holding a boxed int
        // id at index 0 and a GameObject at index 1. GetAllNeili uses message.ToString() as the
        // ids string. The other cases ignore the message. A message of the wrong type fails at the
        // cast.
        switch (eventCode)
        {
            case WWWEvent.GainNeili:
                StartCoroutine(GainNeili((List<object>)message));
                break;
            case WWWEvent.GetMarketValue:
                StartCoroutine(GetMarketValue());
                break;
            case WWWEvent.GetNeiliCount:
                StartCoroutine(GetNeiliCount());
                break;
            case WWWEvent.GetAllNeili:
                StartCoroutine(GetAllNeili(message.ToString()));
                break;
            default:
                break;
        }
    }

    IEnumerator GetInfo()
    {
        // The panel opens before the first request and closes only after all five requests have
        // finished.
        WaitPanel.Instance.Open();
        // Each yield waits for the inner coroutine to end, so the requests go out one at a time in
        // this order. A request that fails only logs its error, and the chain moves on to the next
        // one.
        yield return StartCoroutine(GetMarketValue());
        yield return StartCoroutine(GetUserData());
        yield return StartCoroutine(GetNeiliCount());
        yield return StartCoroutine(GetRankingData());
        // GetAnnounce starts TagAnnounce without waiting for it, so the chain can finish before
        // the read mark has been sent.
        yield return StartCoroutine(GetAnnounce());

        // Closing here, after the yields, keeps the panel up until every chained request has
        // returned.
        WaitPanel.Instance.Close();
    }

    //获取抽奖数据
    IEnumerator GetRewardInfo()
    {
        WWWForm wWWForm = new WWWForm();
        // The id is posted as an integer read from "LocalId", next to the token.
        wWWForm.AddField("id", PlayerPrefs.GetInt("LocalId"));
        wWWForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW("https://game-api.example.html" , wWWForm);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
            // On a transport error the current UI panel is popped as well as logged.
            UIManager.Instance.PopPanel();
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData jsonData = JsonMapper.ToObject(reader);
        }
    }

    //获取行情数据
    IEnumerator GetMarketValue()
    {
        // A plain GET with no form, so it needs no token and works before login.
        WWW www = new WWW("https://game-api.example/api.php/base/getAllCoinPrice.html");
        yield return www;

        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            JsonReader jsonReader = new JsonReader(www.text);
            JsonData jsonData = JsonMapper.ToObject(jsonReader);
            // The status is compared as text, so a numeric 1 and a string "1" in the JSON both
            // pass.
            if (jsonData["status"].ToString().Equals("1"))
            {
                List<MarketValue> list = new List<MarketValue>();
                for (int i = 0; i < jsonData["result"].Count; i++)
                {
                    MarketValue marketValue = new MarketValue();
                    // Adding string.Empty turns a JSON null into "", so both null and an empty
                    // value become "0". For example, price null, current_price "12.5" and rate ""
                    // give Price2text "0", Price1text "12.5" and Uptext "0". Note that price goes
                    // to Price2text and current_price goes to Price1text.
                    marketValue.Price2text = string.IsNullOrEmpty(jsonData["result"][i]["price"] + string.Empty) ? "0" : jsonData["result"][i]["price"].ToString();
                    marketValue.Price1text = string.IsNullOrEmpty(jsonData["result"][i]["current_price"] + string.Empty) ? "0" : jsonData["result"][i]["current_price"].ToString();
                    marketValue.Uptext = string.IsNullOrEmpty(jsonData["result"][i]["rate"] + string.Empty) ? "0" : jsonData["result"][i]["rate"].ToString();
                    list.Add(marketValue);
                }

                // Sent even when "result" is empty, in which case the UI gets an empty list.
                Dispatch(AreaCode.UI, UIEvent.SetMarketValue, list);
            }
        }
    }
    //获取公告
    IEnumerator GetAnnounce()
    {
        WWWForm wWWForm = new WWWForm();
        wWWForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW("https://game-api.example/api.php/wes/get_ads.html", wWWForm);

        yield return www;

        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            JsonReader jsonReader = new JsonReader(www.text);
            JsonData jsonData = JsonMapper.ToObject(jsonReader);
            if (jsonData["status"].ToString().Equals("1"))
            {
                NewsPre news = new NewsPre();
                // id and is_link use ToString directly, while description is joined with
                // string.Empty so that a null description becomes "".
                news.Id = jsonData["result"]["id"].ToString();
                news.CoverPath = jsonData["result"]["is_link"].ToString();
                news.Title = jsonData["result"]["description"] + string.Empty;
                Dispatch(AreaCode.UI, UIEvent.GetAnnounce, news);
                // Marks the announcement as read on the server as soon as it has been dispatched
                // to the UI.
                StartCoroutine(TagAnnounce(news.Id));
            }
        }
    }
    //标识已读
    IEnumerator TagAnnounce(string id)
    {
        WWWForm wWWForm = new WWWForm();
        wWWForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        wWWForm.AddField("id", id);
        WWW www = new WWW("https://game-api.example/api.php/wes/has_read_ad.html", wWWForm);

        // Only transport errors are looked at; the reply body is never read.
        yield return www;

        if (www.error != null)
        {
            Debug.Log(www.error);
        }
    }
    //获取排行榜数据
    IEnumerator GetRankingData()
    {
        WWWForm wWWForm = new WWWForm();
        wWWForm.AddField("id", PlayerPrefs.GetInt("LocalId"));
        wWWForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW("https://game-api.example/api.php/index/getIndexData.html", wWWForm);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
            // A transport failure also pops the current UI panel, as GetRewardInfo does.
            UIManager.Instance.PopPanel();
        }
        else
        {
            // The dictionary key is the entry's 0-based position in top10. Each value holds
            // nickname, zhenqi and game_neili, in that order; with two entries the result is {0:
            // [...], 1: [...]}.
            Dictionary<int, List<string>> dic = new Dictionary<int, List<string>>();
            JsonReader jsonReader = new JsonReader(www.text);
            JsonData jsonData = JsonMapper.ToObject(jsonReader);
            if (jsonData["status"].ToString().Equals("1"))
            {
                for (int i = 0; i < jsonData["result"]["top10"].Count; i++)
                {
                    List<string> list = new List<string>(){
                    jsonData["result"]["top10"][i]["nickname"].ToString(),
                    jsonData["result"]["top10"][i]["zhenqi"].ToString(),
                    jsonData["result"]["top10"][i]["game_neili"].ToString()
            };
                    dic.Add(i, list);
                }//end for
            }
            else
            {
                // A status other than "1" first sends GetRankingData with null. Execution then
                // still falls through to the RankingInfo dispatch below, with an empty dictionary.
                Dispatch(AreaCode.UI, EventDefine.GetRankingData, null);
            }

            Dispatch(AreaCode.UI, UIEvent.RankingInfo, dic);
        }
    }
    //用户数据
    IEnumerator GetUserData()
    {
        WWWForm wWWForm = new WWWForm();
        wWWForm.AddField("token", PlayerPrefs.GetString("LocalToken")); ;
        WWW www = new WWW("https://game-api.example/api.php/index/get_user_info.html", wWWForm);
        yield return www;

        if (www.error != null)
        {
            Debug.LogError("练功房：" + www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData jsonData = JsonMapper.ToObject(reader);
            UserInfo userInfo = new UserInfo();

            // The UserInfo is dispatched and stored only on status "1". Any other status leaves
            // the UI and PlayerInfoStatus unchanged.
            if (jsonData["status"].ToString().Equals("1"))
            {
                // int.Parse throws on a value that is not a whole number, which ends this
                // coroutine before anything is dispatched. is_sync below behaves the same way.
                userInfo.Id = int.Parse(jsonData["result"]["id"].ToString());
                userInfo.Name = jsonData["result"]["nickname"].ToString();
                // zhenqi and game_neili are kept twice: as raw text here and as floats in Zhenqi
                // and Gameneili below.
                userInfo.ZhenqiValue = jsonData["result"]["zhenqi"].ToString();
                userInfo.MakiValue = jsonData["result"]["game_neili"].ToString();
                userInfo.QubiValue = jsonData["result"]["game_qb"].ToString();
                userInfo.Menpai = jsonData["result"]["menpai"].ToString();
                // mobile is joined with string.Empty, so a null mobile becomes "" instead of
                // throwing like the fields around it.
                userInfo.Mobile = jsonData["result"]["mobile"] + string.Empty;
                userInfo.Gender = jsonData["result"]["sex"].ToString();
                userInfo.IsSync = int.Parse(jsonData["result"]["is_sync"].ToString());
                userInfo.Level = jsonData["result"]["level"].ToString();
                // Parsing with the invariant culture reads "1.5" as one and a half even on devices
                // whose locale uses a comma as the decimal separator.
                userInfo.DailyNeili = float.Parse(jsonData["result"]["daliy_neili"].ToString(), CultureInfo.InvariantCulture);
                userInfo.Suozhenqi = float.Parse(jsonData["result"]["suozhenqi"].ToString(), CultureInfo.InvariantCulture);
                userInfo.Zhenqi = float.Parse(jsonData["result"]["zhenqi"].ToString(), CultureInfo.InvariantCulture);
                userInfo.Jiangzhenqi = float.Parse(jsonData["result"]["jiangzhenqi"].ToString(), CultureInfo.InvariantCulture);
                userInfo.Suogameneili = float.Parse(jsonData["result"]["suo_game_neili"].ToString(), CultureInfo.InvariantCulture);
                userInfo.Gameneili = float.Parse(jsonData["result"]["game_neili"].ToString(), CultureInfo.InvariantCulture);
                userInfo.Xiaofeigameneili = float.Parse(jsonData["result"]["xiaofei_game_neili"].ToString(), CultureInfo.InvariantCulture);
                userInfo.Youxigameneili = float.Parse(jsonData["result"]["youxi_game_neili"].ToString(), CultureInfo.InvariantCulture);
                userInfo.Wes = jsonData["result"]["wes"].ToString();
                userInfo.Mwes = jsonData["result"]["mwes"].ToString();

                // Stores the object in the shared static slot that other modules read.
                // IntroduceWWW.getUserDatas later writes Name into this same object.
                PlayerInfoStatus.userinfo = userInfo;
                Dispatch(AreaCode.UI, UIEvent.HomeInfo, userInfo);
            }
        }
    }

    //获取对应按钮对应内力数据
    IEnumerator GetNeiliData()
    {
        WWWForm wWWForm = new WWWForm();
        wWWForm.AddField("token", PlayerPrefs.GetString("LocalToken")); ;

        // Uses the same endpoint as GetUserData but forwards only game_neili as text, which makes
        // it a light balance refresh after collecting.
        WWW www = new WWW("https://game-api.example/api.php/index/get_user_info.html", wWWForm);
        yield return www;

        if (www.error != null)
        {
            Debug.LogError("首页内力：" + www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData jsonData = JsonMapper.ToObject(reader);

            if (jsonData["status"].ToString().Equals("1"))
            {
                Dispatch(AreaCode.UI, UIEvent.UserNeili, jsonData["result"]["game_neili"].ToString());
            }
        }
    }
    //收集内力
    IEnumerator GainNeili(List<object> list)
    {
        WWWForm wWWForm = new WWWForm();
        wWWForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        // list[0] is unboxed as int, so it must hold a boxed int exactly; a boxed long or a string
        // throws InvalidCastException.
        wWWForm.AddField("id", (int)list[0]);
        WWW www = new WWW("https://game-api.example/api.php/index/get_unget_neili_by_one.html", wWWForm);
        yield return www;

        if (www.error != null)
        {
            Debug.LogError("收集内力：" + www.error);
        }
        else
        {
            JsonReader jsonReader = new JsonReader(www.text);
            JsonData jsonData = JsonMapper.ToObject(jsonReader);
            if (jsonData["status"].ToString().Equals("1"))
            {
                // The animation target is list[1] cast with as, so an element that is not a
                // GameObject is sent as null rather than throwing.
                Dispatch(AreaCode.UI, UIEvent.GainNeiliAnim, list[1] as GameObject);

                // The balance is refreshed only after the server accepts the collection, and only
                // after the animation event has been sent.
                StartCoroutine(GetNeiliData());
            }
        }
    }
    //显示可收集内力数量
    IEnumerator GetNeiliCount()
    {
        WWWForm wWWForm = new WWWForm();
        wWWForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW("https://game-api.example/api.php/index/get_unget_neili.html", wWWForm);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("显示可收集内力：" + www.error);
        }
        else
        {
            JsonReader jsonReader = new JsonReader(www.text);
            JsonData jsonData = JsonMapper.ToObject(jsonReader);
            AllNeiliCode allNeiliCode = new AllNeiliCode();
            List<NeiliCode> neiliCodes = new List<NeiliCode>();

            if (jsonData["status"].ToString().Equals("1"))
            {
                // Each entry becomes a NeiliCode built from its id and its amount, both kept as
                // text.
                for (int i = 0; i < jsonData["result"]["game_neili_list"].Count; i++)
                {
                    string neiliId = jsonData["result"]["game_neili_list"][i]["id"].ToString();
                    string neiliValue = jsonData["result"]["game_neili_list"][i]["game_neili"].ToString();
                    NeiliCode neiliCode = new NeiliCode(neiliId, neiliValue);
                    neiliCodes.Add(neiliCode);
                }
                allNeiliCode.NeiliList = neiliCodes;
                // Count comes from game_neili_count in the reply, not from the length of the list
                // built above, so the two can differ.
                allNeiliCode.Count = int.Parse(jsonData["result"]["game_neili_count"].ToString());
                Dispatch(AreaCode.UI, UIEvent.GetNeiliCountInfo, allNeiliCode);
            }
        }
    }
    //收集积攒内力
    IEnumerator GetAllNeili(string str)
    {
        WWWForm wWWForm = new WWWForm();
        wWWForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        // The ids string is posted unchanged, so its format is set entirely by whoever dispatched
        // GetAllNeili.
        wWWForm.AddField("ids", str);

        WWW www = new WWW("https://game-api.example/api.php/index/get_game_neili_by_ids.html", wWWForm);
        yield return www;

        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            // The reply's status is not checked: any reply without a transport error refreshes the
            // balance and asks for the count again. That request goes through the WWW area and
            // ends in Execute's GetNeiliCount case.
            StartCoroutine(GetNeiliData());
            Dispatch(AreaCode.WWW, WWWEvent.GetNeiliCount, 0);
        }
    }
}
