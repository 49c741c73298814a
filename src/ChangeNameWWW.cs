/*
 * Awake binds WWWEvent.ChangeName, and each event starts one coroutine that posts the LocalToken
 * from PlayerPrefs along with the name taken from message.ToString(). A transport error is only
 * logged, so the rename panel receives no reply and stays open.
 */
using UnityEngine;
using System.Collections;
using LitJson;
/// <summary>
/// Posts a nickname change with the stored token. Reports 1 or 0 through ChangeName,
/// and always toasts the server's msg.
/// </summary>
public class ChangeNameWWW : WWWBase
{
    //更改昵称
    public ChangeNameWWW() { }
    void Awake()
    {
        Bind(WWWEvent.ChangeName);
    }
    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.ChangeName:
                // A null message throws here, because ToString is called on it.
                StartCoroutine(ChangeName(message.ToString()));
                break;
            default:
                break;
        }
    }
    IEnumerator ChangeName(string newname)
    {
        WWWForm wwwform = new WWWForm();
        wwwform.AddField("token", PlayerPrefs.GetString("LocalToken"));
        wwwform.AddField("nickname", newname);

        string url = "https://game.example/api.php/index/editNickname.html";
        WWW www = new WWW(url, wwwform);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(reader);

            if (data["status"].ToString().Equals("1"))
            {
                Dispatch(AreaCode.UI, UIEvent.ChangeName, 1);
                // The cached name changes only on status 1, and ChangeNamePanel.OnEnable shows it
                // the next time the panel opens.
                PlayerInfoStatus.userinfo.Name = newname;
            }
            else
            {
                Dispatch(AreaCode.UI, UIEvent.ChangeName, 0);
            }
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, data["msg"].ToString());
        }
    }
}
