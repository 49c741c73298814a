/*
 * Handles login and SMS codes. Execute maps LogintWWW to GetLoginData and SendCode to
 * SendCodeData. A successful login saves the token, id and gender in PlayerPrefs for the other
 * modules' requests. It then sends the UI to character creation or to the home panel, depending on
 * gender.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 登陆模块
/// </summary>
public class LoginWWW : WWWBase
{
    void Awake()
    {
        Bind(WWWEvent.LogintWWW, WWWEvent.SendCode); ;
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.LogintWWW:
                // The message must be a string[] with the username at index 0 and the password at
                // index 1.
                StartCoroutine(GetLoginData((string[])message));
                break;
            case WWWEvent.SendCode:
                StartCoroutine(SendCodeData(message.ToString()));
                break;
            default:
                break;
        }
    }

    //获得登陆数据
    IEnumerator GetLoginData(string[] code)
    {
        WWWForm wWWForm = new WWWForm();
        wWWForm.AddField("username", code[0]);
        wWWForm.AddField("password", code[1]);
        // A device identifier from MsgCenter is sent along with the credentials.
        wWWForm.AddField("uuid", MsgCenter.Instance.Identifier);
        WWW www = new WWW("https://game-api.example/api.php/base/login.html", wWWForm);

        yield return www;

        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            // Parsed directly from the text here, unlike the other modules, which go through a
            // JsonReader.
            JsonData jsonData = JsonMapper.ToObject(www.text);
            string status = jsonData["status"].ToString();

            if (status.Equals("1"))
            {
                string localToken = jsonData["result"]["token"].ToString();
                // The id is parsed as an int; a non-integer value throws before anything is saved.
                int localId = int.Parse(jsonData["result"]["id"].ToString());
                string gender = jsonData["result"]["sex"].ToString();
                Models.GameModel.UserDto.id = localId.ToString();
                // These keys are the ones every other module reads to build its requests, so they
                // must be written before any LoginSucess handler fires requests.
                PlayerPrefs.SetString("LocalToken", localToken);
                PlayerPrefs.SetInt("LocalId", localId);
                PlayerPrefs.SetString("Gender", gender);
                if (status.Equals("1"))
                {
                    // A gender of "0" sends the player to character creation; any other value goes
                    // straight to the home panel.
                    if (gender.Equals("0"))
                    {
                        Dispatch(AreaCode.UI, UIEvent.LoginSucess, UIPanelType.CreateCharacterPanel);
                    }
                    else
                    {
                        Dispatch(AreaCode.UI, UIEvent.LoginSucess, UIPanelType.HomePanel);
                    }
                }

            }
            else
            {
                //发送错误的状态给UI模块
                Dispatch(AreaCode.UI, UIEvent.LoginError, jsonData["msg"].ToString());
            }
        }
    }
    //获取手机验证码
    IEnumerator SendCodeData(string phoneCode)
    {
        WWWForm wWWForm = new WWWForm();
        wWWForm.AddField("mobile", phoneCode);
        WWW www = new WWW("https://game-api.example/api.php/base/sendsmscode.html", wWWForm);

        yield return www;

        if (www.error != null)
        {
            Debug.LogError(www.error);
            // Only a transport error counts as a failure; any reply body, whatever its status, is
            // reported as sent.
            Dispatch(AreaCode.UI, UIEvent.SendCode, "发送失败");
        }
        else
        {
            Dispatch(AreaCode.UI, UIEvent.SendCode, "发送成功");
        }
    }
}
