/*
 * Handles the zhenqi exchange screen's server calls: each bound event starts one coroutine that
 * posts a WWWForm and, where the reply matters, answers on the UI area. The sync, password and
 * exchange calls send the token from PlayerPrefs LocalToken, while the user check posts the mobile
 * number. A successful user check dispatches SYNC_STATUS back to this object to start SyncStatus.
 * A successful password sets IsSync to 1, so later openings skip the check.
 */
using LitJson;
using System.Collections;
using UnityEngine;

public class ChangeZhenqiWWW : WWWBase
{
    private void Awake()
    {
        // These four ids are the ones Execute has cases for.
        Bind(DataEvent.USER_IS_EXIST, DataEvent.SET_INPUT_PASSWORD, WWWEvent.ChangeZhenqi, DataEvent.SYNC_STATUS);
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case DataEvent.USER_IS_EXIST:
                StartCoroutine(UserIsExist());
                break;
            case DataEvent.SET_INPUT_PASSWORD:
                // message.ToString() is the repeated password, or the amount-wallet string,
                // dispatched by the panel; the USER_IS_EXIST and SYNC_STATUS cases ignore their
                // message.
                StartCoroutine(SetPassWord(message.ToString()));
                break;
            case WWWEvent.ChangeZhenqi:
                StartCoroutine(ChangeZhenqi(message.ToString()));
                break;
            case DataEvent.SYNC_STATUS:
                StartCoroutine(SyncStatus());
                break;
            default:
                break;
        }
    }

    private IEnumerator SyncStatus()
    {
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW("https://t.game-server.example/api.php/index/setIs_sync.html", wwwForm);
        // Only a network error is checked; the reply body is not read and nothing is dispatched.
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
    }

    private IEnumerator GetHandlingFee()
    {
        WWW www = new WWW("https://pay.service.example/api.php/base/getServiceCharge.html");
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            JsonReader jsonReader = new JsonReader(www.text);
            JsonData jsonData = JsonMapper.ToObject(jsonReader);
            if (jsonData["code"].ToString().Equals("1"))
            {
                PlayerInfoStatus.userinfo.HandlingFee = float.Parse(jsonData["data"]["service_charge"].ToString());
            }
        }
    }

    private IEnumerator UserIsExist()
    {
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("mobile", PlayerInfoStatus.userinfo.Mobile);
        WWW www = new WWW("https://pay.service.example/api.php/base/checkUsersIsset.html", wwwForm);
        yield return www;
        // On a network error nothing is dispatched, so the panel stays on the confirm box.
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            JsonReader jsonReader = new JsonReader(www.text);
            JsonData jsonData = JsonMapper.ToObject(jsonReader);
            // Code "1" means the user exists: the exchange form opens, the server message is shown
            // and the sync call follows; the 1 sent with SYNC_STATUS is not read.
            if (jsonData["code"].ToString().Equals("1"))
            {
                Dispatch(AreaCode.UI, UIEvent.CHANGE_ZHENQI_SHOW, 1);
                Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, jsonData["msg"].ToString());
                Dispatch(AreaCode.WWW, DataEvent.SYNC_STATUS, 1);
            }
            else
            {
                // Any other code opens the password form, and no prompt is shown.
                Dispatch(AreaCode.UI, UIEvent.CHANGE_ZHENQI_SHOW, 0);
            }
        }
    }

    private IEnumerator SetPassWord(string password)
    {
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        wwwForm.AddField("password", password);
        WWW www = new WWW("https://t.game-server.example/api.php/index/setPassword.html", wwwForm);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            JsonReader jsonReader = new JsonReader(www.text);
            JsonData jsonData = JsonMapper.ToObject(jsonReader);
            // Only code "1" records IsSync as 1; both outcomes then show the server message.
            if (jsonData["code"].ToString().Equals("1"))
            {
                PlayerInfoStatus.userinfo.IsSync = 1;
                Dispatch(AreaCode.UI, UIEvent.SET_INPUT_PASSWORD, 1);
            }
            else
            {
                Dispatch(AreaCode.UI, UIEvent.SET_INPUT_PASSWORD, 0);
            }
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, jsonData["msg"].ToString());
        }
    }
    /// <summary>
    /// str is "amount-wallet" from the panel: s[0] is the amount and s[1] is the wallet, split at the
    /// first '-' so a wallet holding a '-' stays whole. This reply
    /// reports its result in "status", not "code".
    /// </summary>
    private IEnumerator ChangeZhenqi(string str)
    {
        var s = str.Split('-', 2);
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        wwwForm.AddField("type", "zhenqi");
        wwwForm.AddField("num", s[0]);
        wwwForm.AddField("wallet", s[1]);
        WWW www = new WWW("https://t.game-server.example/api.php/index/get_neili_zhenqi_k.html", wwwForm);
        yield return www;
        if (www.error != null)
        {
            // A network error is reported as a failure, so the panel's sure button works again.
            Debug.LogError(www.error);
            Dispatch(AreaCode.UI, UIEvent.CHANGE_ZHENQI, 0);
        }
        else
        {
            JsonReader jsonReader = new JsonReader(www.text);
            JsonData jsonData = JsonMapper.ToObject(jsonReader);
            if (jsonData["status"].ToString().Equals("1"))
            {
                // The result reaches the panel before the prompt: on 1 the panel pops itself,
                // otherwise its sure button is enabled again.
                Dispatch(AreaCode.UI, UIEvent.CHANGE_ZHENQI, 1);
            }
            else
            {
                Dispatch(AreaCode.UI, UIEvent.CHANGE_ZHENQI, 0);
            }
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, jsonData["msg"].ToString());
        }
    }
}
