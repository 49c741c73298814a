/*
 * Builds the personal ranking within the player's menpai. GetRankingData first waits for
 * GetUserInfo to store menpai_id in curMenpaiId. It then posts that id to the profit list endpoint
 * and dispatches one PersonalRankCode per row. The two requests run strictly in order on each
 * enable.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class RankWWW : WWWBase
{
    /// <summary>
    /// Set only by GetUserInfo on a status "1" response; after a failed lookup the ranking request
    /// goes out with whatever value was there before.
    /// </summary>
    string curMenpaiId;

    void OnEnable()
    {
        StartCoroutine(GetRankingData());
    }

    IEnumerator GetRankingData()
    {
        // The wait is needed because the form below reads curMenpaiId.
        yield return StartCoroutine(GetUserInfo());

        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        wwwForm.AddField("menpai_id", curMenpaiId);
        WWW www = new WWW(HttpUrlDefine.HttpUrl + "index/menpai_user_profit_list.html", wwwForm);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("个人排行详情页：" + www.error);
        }
        else
        {
            JsonReader jr = new JsonReader(www.text);
            JsonData response = JsonMapper.ToObject(jr);
            List<PersonalRankCode> codeList = new List<PersonalRankCode>();
            if (response["status"].ToString().Equals("1"))
            {
                for (int i = 0; i < response["result"].Count; i++)
                {
                    PersonalRankCode code = new PersonalRankCode();
                    // Rank comes from the position in the result array, so the server's order
                    // decides it: index 0 becomes "1" and index 4 becomes "5".
                    code.Rank = (i + 1).ToString();
                    code.Name = response["result"][i]["nickname"].ToString();
                    code.Level = response["result"][i]["level_name"].ToString();
                    code.CurrentMonthValue = response["result"][i]["zhenqi"].ToString();
                    code.CurrentMonthValue = response["result"][i]["profit"].ToString();
                    codeList.Add(code);
                }
                Dispatch(AreaCode.UI, UIEvent.PersonalRankInfo, codeList);
            }
        }
    }

    IEnumerator GetUserInfo()
    {
        WWWForm wwwFrom = new WWWForm();
        wwwFrom.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW(HttpUrlDefine.HttpUrl + "index/get_user_info.html", wwwFrom);
        yield return www;

        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            JsonReader jr = new JsonReader(www.text);
            JsonData response = JsonMapper.ToObject(jr);
            if (response["status"].ToString().Equals("1"))
            {
                curMenpaiId = response["result"]["menpai_id"].ToString();
            }
        }
    }
}
