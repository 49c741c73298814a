/*
 * Saves the nickname and gender chosen at character creation. The SavePlayerGender message, a
 * UserInfo, is posted with the token. An accepted reply stores the server's sex value in
 * PlayerPrefs and tells the UI that the step is done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// 创建角色
/// </summary>
public class CreateCharacterWWW : WWWBase
{

    public CreateCharacterWWW()
    {
    }

    private void Awake()
    {
        Bind(new int[] { WWWEvent.SavePlayerGender });
    }


    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.SavePlayerGender:
                // The as cast yields null for any other message type, and the coroutine then
                // throws at info.Name.
                StartCoroutine(SetPlayerNameAndGender(message as UserInfo));
              
                break;
            default:
                break;
        }

    }


    /// <summary>
    /// 设置玩家的名字和性别
    /// </summary>
    /// <param name="info">Info.</param>
    private IEnumerator SetPlayerNameAndGender(UserInfo info)
    {
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("nickname", info.Name);
        wwwForm.AddField("sex", info.Gender);
        wwwForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW(UrlPath.SetPlayerGender, wwwForm);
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
                string result = data["result"]["sex"].ToString();
                // A returned sex of "0" leaves any earlier Gender preference untouched;
                // SetGenderIsDone is dispatched either way once status is "1".
                if (!result.Equals("0"))
                {
                    PlayerPrefs.SetString("Gender", result);
                }
                Dispatch(AreaCode.UI, UIEvent.SetGenderIsDone, null);

            }
            else
            {
                Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, data["msg"].ToString());
            }
           Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, data["msg"].ToString());

        }

    }
}
