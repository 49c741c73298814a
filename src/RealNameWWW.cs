/*
 * Both requests carry the stored token. GetRealNameIsSucess reads id_card from the user info and
 * reports "0" or "1". GetRealNameData posts the entered name and card number taken from a RealName
 * event's RealNameCode. The check is started from both Start and OnEnable; on first activation
 * Unity calls OnEnable and then Start, so two checks go out.
 */
using UnityEngine;
using System.Collections;
using LitJson;

/// <summary>
/// Reports whether the user has passed real-name verification, and submits a name and ID card
/// number when RealName arrives.
/// </summary>
public class RealNameWWW : WWWBase
{
    void Awake()
    {
        Bind(WWWEvent.RealName);
    }

    void Start()
    {
        StartCoroutine(GetRealNameIsSucess());
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.RealName:
                {
                    // The message must be a RealNameCode: as yields null for any other type, and
                    // reading code.Name then throws inside the coroutine.
                    StartCoroutine(GetRealNameData(message as RealNameCode));
                    break;
                }
        }
    }

    IEnumerator GetRealNameData(RealNameCode code)
    {
        WWWForm wWForm = new WWWForm();
        wWForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        wWForm.AddField("realname", code.Name);
        wWForm.AddField("id_card", code.Code);
        WWW www = new WWW(HttpUrlDefine.HttpUrl + "index/realname.html", wWForm);

        yield return www;

        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            JsonReader jr = new JsonReader(www.text);
            JsonData response = JsonMapper.ToObject(jr);
            // The raw status string is forwarded whatever its value, leaving success and failure
            // handling to the UI.
            Dispatch(AreaCode.UI, UIEvent.RealNameSuccess, response["status"].ToString());
        }
    }

    IEnumerator GetRealNameIsSucess()
    {
        WWWForm wWForm = new WWWForm();
        wWForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW(HttpUrlDefine.HttpUrl + "index/get_user_info.html", wWForm);

        yield return www;

        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            JsonReader jr = new JsonReader(www.text);
            JsonData response = JsonMapper.ToObject(jr);
            // Only an id_card of exactly "0" reports "0"; any other value reports "1". The
            // response status is not checked here.
            if (response["result"]["id_card"].ToString().Equals("0"))
            {
                Dispatch(AreaCode.UI, UIEvent.RealNameAlready, "0");
            }
            else
            {
                Dispatch(AreaCode.UI, UIEvent.RealNameAlready, "1");
            }
        }
    }

    void OnEnable()
    {
        StartCoroutine(GetRealNameIsSucess());
    }
}
