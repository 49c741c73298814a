/*
 * Sends a zhenqi exchange request and reports the server's answer. Awake subscribes to
 * WWWEvent.ZhenqiChangeWES, and each event posts the saved token and the amount, then shows the
 * reply's msg as a prompt and pops the top panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using LitJson;

public class ZhenqiChangeWESWWW : WWWBase
{

    public ZhenqiChangeWESWWW()
    {
        
    }

    void Awake()
    {
        Bind(WWWEvent.ZhenqiChangeWES);
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.ZhenqiChangeWES:
                // The message is the amount's invariant text from the exchange panel, posted as
                // the "zhenqi" field.
                StartCoroutine(ZhenqiChangeWES(message.ToString()));
                break;
        }

    }

    private IEnumerator ZhenqiChangeWES(string num)
    {


        WWWForm form = new WWWForm();
        form.AddField("token", PlayerPrefs.GetString("LocalToken"));
        form.AddField("zhenqi", num);

        WWW www = new WWW("https://game.example/api.php/Wes/zhenqiToWes.html", form);
        yield return www;

        // A network error is only logged; no prompt is shown and the panel stays open.
        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            JsonReader js = new JsonReader(www.text);
            JsonData jd = JsonMapper.ToObject(js);

            // The msg is shown and the panel is popped whatever the reply's status.
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, jd["msg"].ToString());
            UIManager.Instance.PopPanel();
        }
    }





}
