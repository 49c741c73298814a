/*
 * Fetches the user's name, neili and qb values once, in Start, and sends them to the practice-room
 * UI as LGFInfo. Because Start runs only once per component, enabling the object again does not
 * refresh the data.
 */
using UnityEngine;
using System.Collections;
using LitJson;

/// <summary>
/// 练功房数据模块
/// </summary>
public class LianGFWWW : WWWBase
{
    void Start()
    {
        StartCoroutine(GetUserData());
    }

    //用户数据
    IEnumerator GetUserData()
    {
        WWWForm wWWForm = new WWWForm();
        wWWForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW("https://game-api.example/api.php/index/get_user_info.html", wWWForm);

        yield return www;

        if (www.error != null)
        {
            Debug.LogError("练功房：" + www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData jsonData = JsonMapper.ToObject(reader);
            UserInfo userInfo = new UserInfo();

            if (jsonData["status"].ToString().Equals("1"))
            {
                userInfo.Name = jsonData["result"]["nickname"].ToString();
                userInfo.MakiValue = jsonData["result"]["game_neili"].ToString();
                userInfo.QubiValue = jsonData["result"]["game_qb"].ToString();
                // Image is filled from game_qb, the same key used for QubiValue.
                userInfo.Image = jsonData["result"]["game_qb"].ToString();
            }
            // Sent for any reply without a transport error; a status other than "1" sends an empty
            // UserInfo.
            Dispatch(AreaCode.UI, UIEvent.LGFInfo, userInfo);
        }
    }
}
