/*
 * On every enable, posts the token to user_month_profit.html. When status is "1", it sends the UI
 * one ShouyiCode per result row, storing date, profit and zhenqi as Month, Shouyi and Gongxian.
 * Errors are only logged, and no wait panel is shown.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class ShouyiInfoWWW : WWWBase
{
    void OnEnable()
    {
        StartCoroutine(GetShouyiData());
    }

    IEnumerator GetShouyiData()
    {
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW(HttpUrlDefine.HttpUrl + "index/user_month_profit.html", wwwForm);

        yield return www;
        if (www.error != null)
        {
            Debug.LogError("收益详情：" + www.error);
        }
        else
        {
            JsonReader jr = new JsonReader(www.text);
            JsonData response = JsonMapper.ToObject(jr);
            List<ShouyiCode> list = new List<ShouyiCode>();
            // An empty result array still dispatches, with an empty list.
            if (response["status"].ToString().Equals("1"))
            {
                for (int i = 0; i < response["result"].Count; i++)
                {
                    ShouyiCode code = new ShouyiCode();
                    code.Month = response["result"][i]["date"].ToString();
                    code.Shouyi = response["result"][i]["profit"].ToString();
                    code.Gongxian = response["result"][i]["zhenqi"].ToString();
                    list.Add(code);
                }
                Dispatch(AreaCode.UI, UIEvent.ShowShouyiInfo, list);
            }
        }
    }
}
