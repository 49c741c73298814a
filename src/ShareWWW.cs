/*
 * Handles the share-info network event. ShareInfo's message is parsed as an int share type, and a
 * coroutine posts the stored login token to the share-info endpoint. It then reads title, content
 * and shareUrl from the JSON reply and passes them, with the type, to APKInstall's share call.
 * Errors are only logged, and any status other than "1" does nothing.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;

public class ShareWWW : WWWBase
{
    // Use this for initialization
    void Awake()
    {
        Bind(WWWEvent.ShareInfo);
    }


    public override void Execute(int eventCode, object message)
    {
        switch(eventCode)
        {
            case WWWEvent.ShareInfo:
                // message.ToString() must be an integer, otherwise int.Parse throws before the
                // coroutine starts.
                StartCoroutine(shareInfo(int.Parse(message.ToString())));
                break;
        }
    }

    IEnumerator shareInfo(int type)
    {
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW(UrlPath.GetShareInfoUrl, wwwForm);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("获取分享详情：" + www.error);
        }
        else
        {
            JsonReader jsonReader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(jsonReader);
            if (data["status"].ToString().Equals("1"))
            {
                string title = data["result"]["share_info"]["title"].ToString();
                string content = data["result"]["share_info"]["content"].ToString();
                string shareUrl = data["result"]["share_info"]["shareUrl"].ToString();
                string Img = data["result"]["share_info"]["img"].ToString();
                APKInstall.GetInstance().Fenxiang(title, content, shareUrl,type);
            }
        }
    }


}
