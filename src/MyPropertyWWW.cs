/*
 * Loads the player's profile from get_user_info.html on each enable and sends it to the UI as a
 * UserInfo, with the wait panel shown while the request runs. GetUserData only wraps getUserData
 * with the panel; the two names differ only in case.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using System.Globalization;

public class MyPropertyWWW : WWWBase
{

    void OnEnable()
    {
        StartCoroutine(GetUserData());
    }

    IEnumerator GetUserData()
    {
        WaitPanel.Instance.Open();
        yield return StartCoroutine(getUserData());
        WaitPanel.Instance.Close();
    }

    IEnumerator getUserData()
    {
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("token", PlayerPrefs.GetString("LocalToken"));

        WWW www = new WWW(HttpUrlDefine.HttpUrl + "index/get_user_info.html", wwwForm);
        yield return www;

        if (www.error != null)
        {
            Debug.LogError("练功房：" + www.error);
        }
        else
        {
            JsonReader jr = new JsonReader(www.text);
            JsonData response = JsonMapper.ToObject(jr);

            // Built before the status check but dispatched only when status is "1".
            UserInfo userInfo = new UserInfo();
            if (response["status"].ToString().Equals("1"))
            {
                userInfo.Name = response["result"]["nickname"].ToString();
                userInfo.ZhenqiValue = response["result"]["zhenqi"].ToString();
                // game_neili and zhenqi are each stored twice: as the raw strings here and as
                // parsed floats below.
                userInfo.MakiValue = response["result"]["game_neili"].ToString();
                userInfo.QubiValue = response["result"]["game_qb"].ToString();
                userInfo.Gender = response["result"]["sex"].ToString();
                userInfo.LevelStr = response["result"]["level_name"].ToString();
                // InvariantCulture reads "12.5" as 12.5 whatever the device locale is; a
                // non-numeric value makes float.Parse throw, which ends the coroutine before
                // Dispatch.
                userInfo.Suogameneili = float.Parse(response["result"]["suo_game_neili"].ToString(), CultureInfo.InvariantCulture);
                userInfo.Suozhenqi = float.Parse(response["result"]["suozhenqi"].ToString(), CultureInfo.InvariantCulture);
                userInfo.Gameneili = float.Parse(response["result"]["game_neili"].ToString(), CultureInfo.InvariantCulture);
                userInfo.Zhenqi = float.Parse(response["result"]["zhenqi"].ToString(), CultureInfo.InvariantCulture);
                userInfo.Wes = response["result"]["wes"].ToString();
                userInfo.Mwes = response["result"]["mwes"].ToString();
                userInfo.AuctionGoodsCount = response["result"]["successBidCount"].ToString();
                userInfo.Image = response["result"]["game_qb"].ToString();
                Dispatch(AreaCode.UI, UIEventCode.ParctitalRoomController_UserDataFill, userInfo);
            }
        }
    }
}
