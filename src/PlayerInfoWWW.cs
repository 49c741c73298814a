/*
 * Logs in by posting the username, password and device identifier as a form. The JSON reply's
 * "status" decides the result. On "1", the token, numeric id and gender are saved to PlayerPrefs,
 * the id is set on the game model, and the UI is sent to character creation or the home panel. Any
 * other status shows the reply's "msg" through the prompt event.
 */
using System;
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// 用户Wwww
/// </summary>
public class PlayerInfoWWW : WWWBase {

	public PlayerInfoWWW()
	{}

	/// <summary>
	/// 登录wwww
	/// </summary>
	IEnumerator GetLoginData(string[] code)
	{
		//创建表单
		WWWForm form = new WWWForm();
		// code must hold at least two entries, username then password, or indexing throws.
		form.AddField("username",code[0]);
		form.AddField("password",code[1]);
		form.AddField("uuid", MsgCenter.Instance.Identifier);

		//创建WWW
		WWW www = new WWW("https://game.example/api.php/base/login.html",form);

		//返回值
		yield return www;

		//判断是否有错误
		if (www.error!=null) 
		{
			// A network error is only logged; no prompt is dispatched, so the UI gets no feedback.
			Debug.LogError(www.error);
		}
		else
		{
			// "status" is compared as a string, so the reply may carry it as a number or as text.
			JsonData content=JsonMapper.ToObject(www.text);
			//登录状态
			string currentStatus= content["status"].ToString();

			// int.Parse throws if "id" is not an integer, before anything has been saved to
			// PlayerPrefs.
			if(currentStatus.Equals("1"))
			{
                //获取token
                string token = content["result"]["token"].ToString();
                //获取用户身份
                int newId = int.Parse(content["result"]["id"].ToString());
                //获取用户性别
                string gender = content["result"]["sex"].ToString();
                //记录用户Id
                Models.GameModel.UserDto.id = newId.ToString();
                //保存Token
                PlayerPrefs.SetString("LocalToken",token);
                //保存Id
                PlayerPrefs.SetInt("LocalId", newId);
                //保存性别
                PlayerPrefs.SetString("Gender", gender);

                if(currentStatus.Equals("1"))
				{
					// A gender of "0" routes to character creation; any other value goes to the
					// home panel.
					if(gender.Equals("0"))
					{
                        //跳转至角色设置
                        Dispatch(AreaCode.UI, UIEvent.LoginSucess, UIPanelType.CreateCharacterPanel);
                    }
                    else
                    {
                        //跳转至主页
                        Dispatch(AreaCode.UI, UIEvent.LoginSucess, UIPanelType.HomePanel); 
					}
				}
				else
				{
					//状态错误
					Dispatch(AreaCode.UI,UIEvent.OpenPromptMessage,content["msg"].ToString());
				}
			}
			else
			{
				//状态错误
				Dispatch(AreaCode.UI,UIEvent.OpenPromptMessage,content["msg"].ToString());
			}
		}
	}	
}
