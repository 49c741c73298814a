/*
 * Serves IntoXFWPanel's two checks: UserIsExist asks whether the account exists, and SetPassWord
 * sets a password. Each reports back as a boxed int, 1 or 0, through SetBoolInput or SetBool. A
 * network error is logged and dispatches nothing, which leaves the panel's boxes as they were.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IntoXFWWWW : WWWBase
{
    private void Awake()
    {
        Bind(WWWEvent.UserIsExist, WWWEvent.SetPassWord);
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.UserIsExist:
                {
                    // The event message is ignored; the mobile number is read again from userinfo.
                    StartCoroutine(UserIsExist());
                    break;
                }
            case WWWEvent.SetPassWord:
                {
                    StartCoroutine(SetPassWord(message.ToString()));
                    break;
                }
        }
    }

    IEnumerator UserIsExist()
    {
        WWWForm form = new WWWForm();
        form.AddField("mobile", PlayerInfoStatus.userinfo.Mobile);
        // This request goes to the wallet host (UrlPath.UserIsExist) rather than api, and it
        // identifies the user by mobile number instead of by token.
        WWW www = new WWW(UrlPath.UserIsExist, form);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            JsonReader temp = new JsonReader(www.text);
            JsonData jd = JsonMapper.ToObject(temp);
            if (jd["code"].ToString().Equals("1"))
            {
                // Only code "1" counts as existing. Any other code sends 0, which makes the panel
                // show the password box.
                Dispatch(AreaCode.UI, PanelEvent.SetBoolInput, 1);
            }
            else
            {
                Dispatch(AreaCode.UI, PanelEvent.SetBoolInput, 0);
            }
        }
        // The request is disposed after either branch.
        www.Dispose();
    }

    IEnumerator SetPassWord(string password)
    {
        WWWForm form = new WWWForm();
        form.AddField("token", PlayerPrefs.GetString(PlayerLoaclInfoConst.LocalToken));
        form.AddField("password", password);
        WWW www = new WWW(GameCode.api + "index/setPassword.html", form);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            JsonReader temp = new JsonReader(www.text);
            JsonData jd = JsonMapper.ToObject(temp);
            if (jd["code"].ToString().Equals("1"))
            {
                // Marking the user synced here lets IntoXFWPanel skip its boxes on the next entry.
                PlayerInfoStatus.userinfo.IsSync = 1;
                Dispatch(AreaCode.UI, PanelEvent.SetBool, 1);
            }
            else
            {
                Dispatch(AreaCode.UI, PanelEvent.SetBool, 0);
            }
            // The server message is shown for success and failure alike.
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, jd["msg"].ToString());
        }
        www.Dispose();
    }
}
