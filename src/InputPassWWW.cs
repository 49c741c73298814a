/*
 * Turns a BuyMiji event into a pay request that carries the saved token. It then shows the
 * server's msg and pops the top panel, whatever the result code.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InputPassWWW : WWWBase
{
    private void Awake()
    {
        Bind(WWWEvent.BuyMiji);
    }
    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.BuyMiji:
                {
                    StartCoroutine(BuyMiji(message as string[]));
                    break;
                }

        }
    }

    IEnumerator BuyMiji(string[] arr)
    {
        WWWForm form = new WWWForm();
        form.AddField("token", PlayerPrefs.GetString(PlayerLoaclInfoConst.LocalToken));
        // Fields come from the array as 3 password, 2 num, 0 id and 1 type. int.Parse throws on a
        // non-integer id before any request is sent.
        form.AddField("pay_password", arr[3]);
        form.AddField("num", arr[2]);
        form.AddField("id", int.Parse(arr[0]));
        form.AddField("type", arr[1]);

        WWW www = new WWW(GameCode.api + "Wes/pay.html", form);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            JsonReader temp = new JsonReader(www.text);
            JsonData jd = JsonMapper.ToObject(temp);
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, jd["msg"].ToString());

            UIManager.Instance.PopPanel();
        }
    }
}
