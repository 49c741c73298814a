/*
 * Loads the list of invited friends one page at a time. OnEnable fetches page 1 through
 * GetFriendData, which also dispatches the invite URL and the count_invite number and starts
 * downloading the QR image. Later pages requested through InviteInfo go to GetFriendPage, which
 * dispatches only the list rows. Each row is a two-string list: mobile, then create_time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 邀请朋友模块
/// </summary>
public class InviteFriendWWW : WWWBase
{
    void Awake()
    {
        Bind(WWWEvent.InviteInfo);
    }
    void OnEnable()
    {
        // Page 1 also carries the invite URL, the QR code and the total count. Later pages come
        // through InviteInfo.
        StartCoroutine(GetFriendData(1));
    }
    /// <summary>
    /// 执行事件
    /// </summary>
    /// <param name="eventCode"></param>
    /// <param name="message"></param>
    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.InviteInfo:
                // The message must be a boxed int page number, or the cast throws.
                StartCoroutine(GetFriendPage((int)message));
                break;

            default:
                break;
        }
    }
    /// <summary>
    /// 获取好友数据
    /// </summary>
    /// <param name="page">请求页数</param>
    /// <returns></returns>
    IEnumerator GetFriendData(int page)
    {
        WWWForm wWWForm = new WWWForm();
        wWWForm.AddField("token", PlayerPrefs.GetString("LocalToken")); ;
        wWWForm.AddField("page", page);
        WWW www = new WWW("https://game-api.example/api.php/index/get_invite.html", wWWForm);

        yield return www;

        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData jsonData = JsonMapper.ToObject(reader);

            if (jsonData["status"].ToString().Equals("1"))
            {
                Dispatch(AreaCode.UI, UIEvent.InviteUrl, jsonData["result"]["invite_url"].ToString());

                // The QR download is started without waiting, so its texture may reach the UI
                // after the list below.
                StartCoroutine(GetTwoCode(jsonData["result"]["qrcode"].ToString()));

                // count_invite is parsed with int.Parse; a non-integer value throws and stops the
                // list dispatch that follows.
                Dispatch(AreaCode.UI, UIEvent.InvietePageCount, int.Parse(jsonData["result"]["count_invite"].ToString()));

                List<List<string>> list = new List<List<string>>();
                for (int i = 0; i < jsonData["result"]["invite_list"].Count; i++)
                {
                    List<string> info = new List<string>();
                    info.Add(jsonData["result"]["invite_list"][i]["mobile"].ToString());
                    info.Add(jsonData["result"]["invite_list"][i]["create_time"].ToString());
                    list.Add(info);
                }
                // Page 1 sends the list even when it is empty.
                Dispatch(AreaCode.UI, UIEvent.InviteUserList, list);
            }

        }
    }

    IEnumerator GetFriendPage(int page)
    {
        WWWForm wWWForm = new WWWForm();
        wWWForm.AddField("token", PlayerPrefs.GetString("LocalToken")); ;
        wWWForm.AddField("page", page);
        WWW www = new WWW("https://game-api.example/api.php/index/get_invite.html", wWWForm);

        yield return www;

        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData jsonData = JsonMapper.ToObject(reader);

            if (jsonData["status"].ToString().Equals("1"))
            {
                List<List<string>> list = new List<List<string>>();
                // An empty page sends no InviteUserList event at all, unlike page 1, which sends
                // an empty list.
                if (jsonData["result"]["invite_list"].Count > 0)
                {
                    for (int i = 0; i < jsonData["result"]["invite_list"].Count; i++)
                    {
                        List<string> info = new List<string>();
                        info.Add(jsonData["result"]["invite_list"][i]["mobile"].ToString());
                        info.Add(jsonData["result"]["invite_list"][i]["create_time"].ToString());
                        list.Add(info);
                    }
                    Dispatch(AreaCode.UI, UIEvent.InviteUserList, list);
                }

            }

        }
    }

    //获取二维码字符串
    IEnumerator GetTwoCode(string codeUrl)
    {
        print(codeUrl);
        // The QR address comes straight from the server reply and is fetched with a plain GET.
        WWW www = new WWW(codeUrl);
        yield return www;

        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            Dispatch(AreaCode.UI, UIEvent.TwoCode, www.texture);
        }
    }
}
