/*
 * Handles the exchange panel's network calls, with one coroutine for each bound WWW event.
 * UserIsExist checks the player's mobile against the wallet service; on code 1 it opens the
 * exchange box, toasts the msg and dispatches SyncStatus, whose request posts only the token and
 * logs errors. SetPassWord stores IsSync = 1 on code 1 and reports SetPassword2, and ChangeNeili
 * posts the amount and wallet and reports ChangeXFW. The mobile check and the password call read a
 * code field, while the exchange reads status.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class ChangeXFWWW : WWWBase
{
    public ChangeXFWWW() { }
    void Awake()
    {
        Bind(WWWEvent.UserIsExist2, WWWEvent.SetPassWord2, WWWEvent.ChangeObnoZo, WWWEvent.SyncStatus);
    }
    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.UserIsExist2:
                StartCoroutine(UserIsExist());
                break;
            case WWWEvent.SetPassWord2:
                StartCoroutine(SetPassWord(message.ToString()));
                break;
            case WWWEvent.ChangeObnoZo:
                StartCoroutine(ChangeNeili(message.ToString()));
                break;
            case WWWEvent.SyncStatus:
                // The 1 dispatched along with SyncStatus is ignored here; the request carries only
                // the token.
                StartCoroutine(SyncStatus());
                break;
            default:
                break;
        }
    }

    IEnumerator SyncStatus()
    {
        WWWForm wwwform = new WWWForm();
        wwwform.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW("https://game.example/api.php/index/setIs_sync.html", wwwform);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
    }
    IEnumerator GetHandlingFee()
    {
        WWW www = new WWW("https://wallet.example/api.php/base/getServiceCharge.html");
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
        // Only the mobile from the cached userinfo is posted here, with no token.
        wwwform.AddField("mobile", PlayerInfoStatus.userinfo.Mobile);

        WWW www = new WWW("https://wallet.example/api.php/base/checkUsersIsset.html", wwwform);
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
                Dispatch(AreaCode.UI, UIEvent.UserIsExist2, 1);
                Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, data["msg"].ToString());
                Dispatch(AreaCode.WWW, WWWEvent.SyncStatus, 1);
            }
            else
            {
                // Any code other than 1 sends 0 with no toast, so the panel switches to the
                // password box silently.
                Dispatch(AreaCode.UI, UIEvent.UserIsExist2, 0);
            }
        }
    }
    IEnumerator SetPassWord(string password)
    {
        WWWForm wwwform = new WWWForm();
        wwwform.AddField("token", PlayerPrefs.GetString("LocalToken"));
        wwwform.AddField("password", password);

        WWW www = new WWW("https://game.example/api.php/index/setPassword.html", wwwform);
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
                // Setting IsSync here makes the next playForward open on the exchange box instead
                // of the confirm box.
                PlayerInfoStatus.userinfo.IsSync = 1;
                Dispatch(AreaCode.UI, UIEvent.SetPassword2, 1);
            }
            else
            {
                Dispatch(AreaCode.UI, UIEvent.SetPassword2, 0);
            }
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, data["msg"].ToString());
        }
    }
    IEnumerator ChangeNeili(string str)
    {
        // The panel sends a positive amount and one '-', then the wallet, so s has two parts:
        // "100-abc" gives num "100" and wallet "abc", "100-a-b" wallet "a-b", and "100-" an empty one.
        string[] s = str.Split(new char[] { '-' }, 2);
        WWWForm wwwform = new WWWForm();
        wwwform.AddField("token", PlayerPrefs.GetString("LocalToken"));
        wwwform.AddField("type", "neili");
        wwwform.AddField("num", s[0]);
        wwwform.AddField("wallet", s[1]);

        WWW www = new WWW("https://game.example/api.php/index/get_neili_zhenqi_k.html", wwwform);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
            // A transport error still reports 0, so the panel re-enables its sure button;
            // otherwise the button would stay disabled until the next OnEnable.
            Dispatch(AreaCode.UI, UIEvent.ChangeXFW, 0);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(reader);

            if (data["status"].ToString().Equals("1"))
            {
                Dispatch(AreaCode.UI, UIEvent.ChangeXFW, 1);
            }
            else
            {
                Dispatch(AreaCode.UI, UIEvent.ChangeXFW, 0);
            }
            // The msg toast follows both outcomes, after the panel has been told to pop or to stay
            // open.
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, data["msg"].ToString());
        }
    }
}
