/*
 * Web-side handler for the two password-recovery events. Awake binds them, Execute starts the
 * matching coroutine, and each coroutine posts a form and waits for the reply. Only the password
 * change reads the reply, parsing it as JSON and showing its msg field.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class FindPassWWW: WWWBase
{
    private void Awake()
    {
        Bind(WWWEvent.SendPassCode,WWWEvent.ChangePass); 
    }

    public override void Execute(int eventCode, object message)
    {
       
        switch (eventCode)
        {
            case WWWEvent.SendPassCode:
             StartCoroutine(SendCode(message.ToString()));
                break;
            case WWWEvent.ChangePass:
               // The cast throws if the message is not a string array; FindPassPanel sends its
               // five-slot parmstr here.
               StartCoroutine(ChangePass((string[])message));
                break;
            default:
                break;
        }
    }
    private IEnumerator SendCode(string num)
    {
        WWWForm wwwform = new WWWForm();
        wwwform.AddField("mobile", num);
        WWW www = new WWW("https://api.example/api.php/base/sendsmscode.html", wwwform);
        yield return www;
        // Only transport errors are logged; the body of the code-request reply is never read.
        if (www.error != null)
        {
            Debug.Log(www.error);
        }
    }
    private IEnumerator ChangePass(string [] str)
    {
        WWWForm wwwform = new WWWForm();
        // Indices follow FindPassPanel's parmstr layout: 3 phone, 2 code, 0 password, 1 repeat, 4
        // name.
        wwwform.AddField("mobile",str[3]);
        wwwform.AddField("mobile_code",str[2]);
         wwwform.AddField("password",str[0]);
          wwwform.AddField("re_password",str[1]);
          wwwform.AddField("username",str[4]);
        WWW www = new WWW("https://api.example/api.php/base/modifyPassword.html", wwwform);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
             print(www.text); 
            JsonReader reader = new JsonReader(www.text);
            JsonData jd = JsonMapper.ToObject(reader);
            // Both branches show msg. Only a code other than "0" also pops the top panel.
            if(jd["code"].ToString().Equals("0"))
            {
                 Dispatch(AreaCode.UI,UIEvent.OpenPromptMessage,jd["msg"].ToString());
            }
            else
            {
                Dispatch(AreaCode.UI,UIEvent.OpenPromptMessage,jd["msg"].ToString());
                UIManager.Instance.PopPanel();
            }
        }
    }

}
