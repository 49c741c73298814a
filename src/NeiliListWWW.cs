/*
 * Fetches the daily received-neili records once each time the object is enabled and dispatches
 * them to NeiliListPanel as RewordPrefab rows.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// 缘分值获得列表
/// </summary>
public class NeiliListWWW : WWWBase
{
    private void OnEnable()
    {
        StartCoroutine(GetList());
    }

    IEnumerator GetList()
    {
        //获取缘分值列表
        WWWForm wwwform = new WWWForm();

        wwwform.AddField("token", PlayerPrefs.GetString("LocalToken"));


        WWW www = new WWW("https://t.appserver.example/api.php/wes/get_daliy_game_neili_record.html", wwwform);
        //1:获取成功
        yield return www;

        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(reader);

            List<RewordPrefab> list = new List<RewordPrefab>();
            // This endpoint answers with code and a top-level data array rather than status and
            // result. Any other code still dispatches an empty list, which clears the panel, while
            // a network error dispatches nothing.
            if (data["code"].ToString().Equals("1"))
            {
                for (int i = 0; i < data["data"].Count; i++)
                {
                    RewordPrefab item = new RewordPrefab();
                    item.Name = data["data"][i]["nickname"].ToString();
                    item.Num = data["data"][i]["release_num"].ToString();
                    item.Time = data["data"][i]["create_time"].ToString();
                    list.Add(item);
                }
            }
            Dispatch(AreaCode.UI, UIEvent.GetRewordList,list);
        }
    }

}
