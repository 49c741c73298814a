/*
 * Performs the exchange panel's web requests as coroutines: Execute starts one per bound code, and
 * each posts a form, waits for the reply, parses the JSON with LitJson and dispatches the outcome
 * to the UI area. The confirm path chains: when UserIsExist succeeds it dispatches REINISSYNC to
 * this same component to record the sync state. Network errors are only logged, so the UI gets no
 * reply in that case.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class ReInWWW : WWWBase {

    void Awake() {
        Bind(UIEvent.JUMPINPUTPASSWORD, UIEvent.SETSYNCSTATE, WWWEvent.ReInZhenqi,UIEvent.REINISSYNC);
    }

    public override void Execute(int eventCode, object message) {
        switch (eventCode) {
            case UIEvent.JUMPINPUTPASSWORD:
                StartCoroutine(UserIsExist());
                break;
            case UIEvent.SETSYNCSTATE:
                StartCoroutine(SetPassWord(message.ToString()));
                break;
            case WWWEvent.ReInZhenqi:
                // The panel sends a float; ToString turns it into the form's money text.
                StartCoroutine(ChangeZhenqi(message.ToString()));
                break;
            case UIEvent.REINISSYNC:
                StartCoroutine(SyncStatus());
                break;
            default:
                break;
        }
    }

    IEnumerator SyncStatus() {
        WWWForm form = new WWWForm();
        form.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW("https://game.example/api.php/index/setIs_sync.html", form);
        // Suspends the coroutine until the request finishes; error is non-null on failure.
        yield return www;
        if (www.error != null) {
            Debug.LogError(www.error);
        }
    }

    /// <summary>
    /// On code 1 it stores data.service_charge from the reply as a float on userinfo; on a network
    /// error it only logs.
    /// </summary>
    IEnumerator GetHandlingFee() {
        WWW www = new WWW("http://funds.example/api.php/base/getServiceCharge.html");
        yield return www;
        if (www.error != null) {
            Debug.LogError(www.error);
        }
        else {
            JsonReader jsonReader = new JsonReader(www.text);
            JsonData jd = JsonMapper.ToObject(jsonReader);
            if (jd["code"].ToString().Equals("1")) {
                PlayerInfoStatus.userinfo.HandlingFee = float.Parse(jd["data"]["service_charge"].ToString());
            }

        }
    }

    IEnumerator UserIsExist() {
        WWWForm form = new WWWForm();
        form.AddField("mobile", PlayerInfoStatus.userinfo.Mobile);
        WWW www = new WWW("http://funds.example/api.php/base/checkUsersIsset.html",form);
        yield return www;
        if (www.error != null) {
            Debug.LogError(www.error);
        }
        else {
            JsonReader jsonReader = new JsonReader(www.text);
            JsonData jd = JsonMapper.ToObject(jsonReader);
            // Server code 1 means the account exists: the panel opens the exchange dialog, the
            // message is shown, and the sync request follows.
            if (jd["code"].ToString().Equals("1")) {
                Dispatch(AreaCode.UI, UIEvent.UserIsExist, 1);
                Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, jd["msg"].ToString());
                Dispatch(AreaCode.WWW, UIEvent.REINISSYNC, 1);
            }
            else {
                // Any other code sends 0, which opens the set-password dialog; no message is shown
                // here.
                Dispatch(AreaCode.UI, UIEvent.UserIsExist, 0);
            }
        }
    }

    IEnumerator SetPassWord(string password) {
        WWWForm form = new WWWForm();
        form.AddField("token", PlayerPrefs.GetString("LocalToken"));
        form.AddField("password", password);
        WWW www = new WWW("https://game.example/api.php/index/setPassword.html", form);
        yield return www;
        if (www.error != null) {
            Debug.LogError(www.error);
        }
        else {
            JsonReader jsonReader = new JsonReader(www.text);
            JsonData jd = JsonMapper.ToObject(jsonReader);
            if (jd["code"].ToString().Equals("1")) {
                // Setting IsSync to 1 makes ReInPanel.playForward skip the confirm dialog next
                // time.
                PlayerInfoStatus.userinfo.IsSync = 1;
                Dispatch(AreaCode.UI, UIEvent.SetPassword, 1);
            }
            else {
                Dispatch(AreaCode.UI, UIEvent.SetPassword, 0);
            }
            // Shown for both outcomes.
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, jd["msg"].ToString());
        }
    }

    IEnumerator ChangeZhenqi(string num) {
        WWWForm form = new WWWForm();
        form.AddField("type", "zhenqi");
        form.AddField("money", num);
        form.AddField("mobile", PlayerInfoStatus.userinfo.Mobile);
        WWW www = new WWW("https://game.example/api.php/tianxiaapi/recast.html", form);
        yield return www;
        if (www.error != null) {
            Debug.LogError(www.error);
        }
        else {
            JsonReader jr = new JsonReader(www.text);
            JsonData jd = JsonMapper.ToObject(jr);
            // Success is read from this key rather than code as in the other replies; only 1
            // counts as success and closes the panel.
            if (jd["stauts"].ToString().Equals("1")) {
                Dispatch(AreaCode.UI, UIEvent.ReInZhenqi, 1);
            }
            else {
                Dispatch(AreaCode.UI, UIEvent.ReInZhenqi, 0);
            }
            // The server message is shown whether or not the exchange succeeded.
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, jd["msg"].ToString());
        }
    }
}
