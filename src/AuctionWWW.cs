/*
 * Fetches two pieces of game state over HTTP, each in a coroutine that posts the token saved in
 * PlayerPrefs under LocalToken. Enabling the component starts getNeiliInfo, which puts
 * result.game_neili into a new UserInfo and dispatches it to the UI area as Get_MakiValue, or
 * toasts the server's msg when status is not 1. Receiving Get_MakiValue starts InitNetInfo, which
 * reports success to the UI as INI_Status or toasts a fixed failure text. Transport errors are
 * only logged, so no UI event follows them.
 */
using LitJson;
using UnityEngine;
using System.Collections;
using System;

public class AuctionWWW : WWWBase
{
    public AuctionWWW() { }
    void Awake()
    {
        Bind(EventDefine.Get_MakiValue);
    }
    void OnEnable()
    {
        StartCoroutine(getNeiliInfo());
    }
    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case EventDefine.Get_MakiValue:
                StartCoroutine(InitNetInfo());
                break;
            default:
                break;
        }
    }

    //初始化
    IEnumerator InitNetInfo()
    {
        WWWForm wwwFrom = new WWWForm();
        wwwFrom.AddField("token", PlayerPrefs.GetString("LocalToken"));

        WWW www = new WWW("https://game.example/api.php/index/init_game_status.html", wwwFrom);

        yield return www;
        if (www.error != null)
        {
            Debug.LogError("初始化五行游戏状态：" + www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(reader);
            // LitJson prints a numeric 1 as "1", so this string test matches both a number and a
            // string status.
            if (data["status"].ToString().Equals("1"))
            {
                Dispatch(AreaCode.UI, EventDefine.INI_Status, true);
            }
            else
            {
                Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "初始化数据失败！");
            }
        }
    }

    IEnumerator getNeiliInfo()
    {
        WWWForm wwwFrom = new WWWForm();
        wwwFrom.AddField("token", PlayerPrefs.GetString("LocalToken"));

        WWW www = new WWW("https://game.example/api.php/index/get_user_info.html", wwwFrom);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("竞拍信息：" + www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(reader);
            UserInfo info = new UserInfo();
            if (data["status"].ToString().Equals("1"))
            {
                // Only MakiValue is filled in; every other field of this fresh UserInfo keeps its
                // default.
                info.MakiValue = data["result"]["game_neili"].ToString();
                Dispatch(AreaCode.UI, EventDefine.Get_MakiValue, info);
            }
            else
            {
                Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, data["msg"].ToString());
            }
        }
    }
}
