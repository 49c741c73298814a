/*
 * Runs the server calls behind the WES send panel as coroutines: loading saved addresses, deleting
 * one by id, and submitting a transfer. Each call posts the token stored under LocalToken in
 * PlayerPrefs. Results return to the UI as events: the address list as AddAddressList and server
 * messages as prompts. Enabling the component requests the list at once, and a deletion clears the
 * address field and reloads the list.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class OutWESWWW : WWWBase
{

    void Awake()
    {
        Bind(WWWEvent.LoadAddressList, WWWEvent.OutChangeWEs, WWWEvent.DeleteAddre);
    }

    void OnEnable()
    {
        // The message value is not read for this event.
        Dispatch(AreaCode.WWW, WWWEvent.LoadAddressList, 1);
    }
    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.LoadAddressList:
                StartCoroutine(LoadAddressList());
                break;
            case WWWEvent.OutChangeWEs:
                StartCoroutine(OutChangeWEs((string[])message));
                break;
            case WWWEvent.DeleteAddre:
                StartCoroutine(DeleteAddress(message.ToString()));
                break;
            default:
                break;
        }
    }
    IEnumerator DeleteAddress(string id)
    {
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        wwwForm.AddField("id", id);
        WWW www = new WWW("https://api.service.example/api.php/wes/del_token_address.html", wwwForm);
        yield return www;
        // On a network error only the log is written; no prompt or reload follows.
        if (www.error != null)
        {
            Debug.Log(www.error);
            yield break;
        }
        JsonReader jsreader = new JsonReader(www.text);
        JsonData Jdata = JsonMapper.ToObject(jsreader);
        Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, Jdata["msg"].ToString());
        Dispatch(AreaCode.UI, UIEvent.RandomMsg, 0);
        Dispatch(AreaCode.WWW, WWWEvent.LoadAddressList, 0);
    }

    IEnumerator LoadAddressList()
    {
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW("https://api.service.example/api.php/wes/get_token_address.html", wwwForm);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
            yield break;
        }
        JsonReader jsreader = new JsonReader(www.text);
        JsonData Jdata = JsonMapper.ToObject(jsreader);

        List<NaAAddress> ads = new List<NaAAddress>();
        // Only a code of "1" fills the list. Any other reply still sends an empty list, so the
        // panel shows just the add row.
        if (Jdata["code"].ToString().Equals("1"))
        {
            for (int i = 0; i < Jdata["data"].Count; i++)
            {

                // Appending string.Empty turns each JsonData value into its string.
                ads.Add(new NaAAddress(Jdata["data"][i]["name"] + string.Empty, Jdata["data"][i]["address"] + string.Empty, Jdata["data"][i]["id"] + string.Empty));

            }
        }

        Dispatch(AreaCode.UI, UIEvent.AddAddressList, ads);
    }

    IEnumerator OutChangeWEs(string[] str)
    {
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        wwwForm.AddField("pay_password", str[2]);
        wwwForm.AddField("amout", str[0]);
        wwwForm.AddField("toAddress", str[1]);
        WWW www = new WWW("https://api.service.example/api.php/wes/wesToImtoken.html", wwwForm);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
            // The send button is found by path under this object and re-enabled on error too, so
            // another attempt is possible.
            transform.Find("Bg/Content/OutBtn").GetComponent<Button>().enabled = true;
            yield break;
        }
        JsonReader jsreader = new JsonReader(www.text);
        JsonData Jdata = JsonMapper.ToObject(jsreader);
        Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, Jdata["msg"].ToString());

        transform.Find("Bg/Content/OutBtn").GetComponent<Button>().enabled = true;
        // The panel closes only when the message matches this exact text; any other reply leaves
        // it open.
        if (Jdata["msg"].ToString().Equals("提交成功，待人工审核"))
        {
            UIManager.Instance.PopPanel();
        }
    }
}
