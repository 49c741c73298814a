/*
 * Server calls behind the neili panel. The confirm step runs UserIsExist on the user's mobile.
 * Code 1 shows the duihuan box, prompts msg and sends UserIsExist back to this area, which runs
 * SyncStatus; any other code shows the password box. TrueSetPassword posts the password with the
 * token; on code 1 it sets IsSync to 1 before signalling SetPasswordFinish. ReInNeili posts the
 * amount with type neili and the mobile, and reports 1 or 0 as UIEvent.ReInNeili. On transport
 * errors these handlers only log, and no event is dispatched.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

public class ReInNeiliWWW : WWWBase
{
    void Awake()
    {
        Bind(EventDefine.Setpassword,EventDefine.TrueSetPassword,
            WWWEvent.ReInNeili,EventDefine.UserIsExist);
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case EventDefine.Setpassword:
                StartCoroutine(UserIsExist());
                break;
            case EventDefine.TrueSetPassword:
                // The panel sends the password as a string, so ToString passes it through
                // unchanged.
                StartCoroutine(SetPassWord(message.ToString()));
                break;
            case WWWEvent.ReInNeili:
                // The float amount becomes text here, so 50f posts "50".
                StartCoroutine(ChangeNeili(message.ToString()));
                break;
            case EventDefine.UserIsExist:
                StartCoroutine(SyncStatus());
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Posts the token and only logs a transport error; the reply body is not read.
    /// </summary>
    IEnumerator SyncStatus()
    {
        WWWForm wwwform = new WWWForm();
        wwwform.AddField("token",PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW (UrlPath.SyncStatus, wwwform);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
    }
    
    /// <summary>
    /// On code "1", parses data.service_charge as a float and stores it in HandlingFee.
    /// </summary>
    IEnumerator GetHandlingFee()
    {
        WWW www = new WWW(UrlPath.GetHandlingFee);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(reader);
            if (data["code"].ToString().Equals("1"))
            {
                PlayerInfoStatus.userinfo.HandlingFee = float.Parse(data["data"]["service_charge"].ToString());
            }
        }
    }
    
    IEnumerator UserIsExist()
    {
        WWWForm wwwform = new WWWForm();
        wwwform.AddField("mobile",PlayerInfoStatus.userinfo.Mobile);
        WWW www = new WWW (UrlPath.UserIsExist, wwwform);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(reader);
            // code is compared as text, so both a JSON number 1 and a string "1" match.
            if (data["code"].ToString().Equals("1"))
            {
                Dispatch(AreaCode.UI,EventDefine.ShowRePanel,1);
                Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, data["msg"].ToString());
                // Loops back through the WWW area to start SyncStatus.
                Dispatch(AreaCode.WWW,EventDefine.UserIsExist,1);
            }
            else
            {
                Dispatch(AreaCode.UI,EventDefine.ShowRePanel,0);
            }
        }
    }
    
    
    IEnumerator SetPassWord(string password)
    {
        WWWForm wwwform = new WWWForm();
        wwwform.AddField("token",PlayerPrefs.GetString("LocalToken"));
        wwwform.AddField("password",password);
        WWW www = new WWW (UrlPath.SetPassword, wwwform);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(reader);
            if (data["code"].ToString().Equals("1"))
            {
                // Setting IsSync locally makes the panel's next playForward skip the confirm box.
                PlayerInfoStatus.userinfo.IsSync = 1;
                Dispatch(AreaCode.UI,EventDefine.SetPasswordFinish,1);
            }
            else
            {
                Dispatch(AreaCode.UI,EventDefine.SetPasswordFinish,0);
            }
            // msg is prompted for both outcomes, after the result event.
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, data["msg"].ToString());
        }
    }

    IEnumerator ChangeNeili(string num)
    {
        WWWForm wwwform = new WWWForm();
        wwwform.AddField("type","neili");
        wwwform.AddField("money",num);
        wwwform.AddField("mobile",PlayerInfoStatus.userinfo.Mobile);
        WWW www = new WWW (UrlPath.ReInMoney, wwwform);
        yield return www;
        print (www.text);
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(reader);
            // The result is compared as text "1"; any other value makes the panel re-enable its
            // sure button.
            if (data["stauts"].ToString().Equals("1"))
            {
                Dispatch(AreaCode.UI,UIEvent.ReInNeili,1);
            }
            else
            {
                Dispatch(AreaCode.UI,UIEvent.ReInNeili,0);
            }
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, data["msg"].ToString());
        }
    }
    
    
    
}
