/*
 * Posts a neili amount, already formatted as invariant text by NeiliChangeWESPanel, together with
 * the saved token, and shows the server's reply message.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// 把缘分值兑换WES
/// </summary>
public class NeiliChangeWESWWW : WWWBase
{
    private new void Awake()
    {
        Bind(WWWEvent.NeiliChangeWES);
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.NeiliChangeWES:
                StartCoroutine(NeiliChangeWES(message.ToString()));
                break;
        }
    }

    IEnumerator NeiliChangeWES(string num)
    {

        WWWForm wwwform = new WWWForm();

        wwwform.AddField("token", PlayerPrefs.GetString("LocalToken"));
        wwwform.AddField("game_neili", num);

        WWW www = new WWW("https://t.appserver.example/api.php/Wes/neiliToWes.html", wwwform);
        //1:获取成功
        yield return www;

        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(reader);

            // The msg is shown and the panel popped whatever the reply's status, so both success
            // and refusal close the exchange screen. A network error only logs and leaves the
            // screen open.
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage,data["msg"].ToString());
            UIManager.Instance.PopPanel();
        }
    }


}
