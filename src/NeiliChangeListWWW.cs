/*
 * Fetches the player's neili change records one page at a time and hands each page to
 * NeiliChangeListPanel as a list of RewordPrefab rows. Page 1 is requested on enable. Further
 * pages arrive from the panel's load-more button through GetNeiliList.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// 内力兑换楼明细：分页
/// </summary>
public class NeiliChangeListWWW : WWWBase {
    /// <summary>
    /// Enabling always fetches page 1. Later pages arrive through GetNeiliList, carrying the
    /// page number from the panel.
    /// </summary>
    private void OnEnable()
    {
        StartCoroutine(GetList(1));
    }

    private new void Awake()
    {
        Bind(WWWEvent.GetNeiliList);
   }

    private void Start()
    {

    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.GetNeiliList:
                // The panel dispatches the page as an int, so it is turned back into one through
                // its text form; page 2 arrives as 2 and requests page "2".
                StartCoroutine(GetList(int.Parse(message.ToString())));
                break;
        }
    }


    IEnumerator GetList(int page)
    {
        //获取缘分值列表
        WWWForm wwwform = new WWWForm();

        wwwform.AddField("token", PlayerPrefs.GetString("LocalToken"));

        wwwform.AddField("page", page.ToString());

        WWW www = new WWW("https://t.appserver.example/api.php/wes/get_game_neili_recode.html", wwwform);
        //1:获取成功
        yield return www;

        if (www.error != null)
        {
            // A network error is only logged. No list is dispatched, so the panel adds no rows and
            // no load-more button.
            Debug.Log(www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(reader);

            List<RewordPrefab> list = new List<RewordPrefab>();
            // A status other than 1 still dispatches an empty list, and the panel answers it by
            // growing its content height while adding no rows.
            if (data["status"].ToString().Equals("1"))
            {
                for (int i = 0; i < data["result"]["game_neili_record"].Count; i++)
                {
                    RewordPrefab item = new RewordPrefab();
                    item.Num = data["result"]["game_neili_record"][i]["game_neili"].ToString();
                    item.Time = data["result"]["game_neili_record"][i]["create_time"].ToString();
                    list.Add(item);
                }
            }
            Dispatch(AreaCode.UI, UIEvent.NeiliChangeList, list);
        }
    }
}
