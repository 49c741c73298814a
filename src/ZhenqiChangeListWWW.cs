/*
 * Fetches one page of zhenqi records from the server and hands them to the list panel. Enabling
 * the object asks for page 1, and a GetZhenqiList event asks for the page in its message. Each
 * request posts the saved token and the page, turns every zhenqi_record entry into a RewordPrefab
 * and dispatches the list as UIEvent.ZhenqiChangeList.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System;
using LitJson;

public class ZhenqiChangeListWWW : WWWBase
{

    public ZhenqiChangeListWWW()
    {
        
    }
    void OnEnable()
    {
        StartCoroutine(GetList("1"));
    }

    void Awake()
    {
        Bind(WWWEvent.GetZhenqiList);
    }

    void Start()
    {
    }


    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.GetZhenqiList:
                StartCoroutine(GetList(message.ToString()));
                break;
        }

    }

    private IEnumerator GetList(string page)
    {


        WWWForm form = new WWWForm();
        form.AddField("token", PlayerPrefs.GetString("LocalToken"));
        form.AddField("page", page);

        WWW www = new WWW("https://game.example/api.php/wes/get_zhenqi_recode.html", form);
        yield return www;

        // A failed request is only logged, so the panel gets no batch and adds no rows.
        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            JsonReader js = new JsonReader(www.text);
            JsonData jd = JsonMapper.ToObject(js);

            List<RewordPrefab> list = new List<RewordPrefab>();

            // Any status other than "1" still sends an empty list, which the panel treats as the
            // last page.
            if (jd["status"].ToString().Equals("1"))
            {
                for (int i = 0; i < jd["result"]["zhenqi_record"].Count; i++)
                {
                    RewordPrefab temp = new RewordPrefab();
                    temp.Num = jd["result"]["zhenqi_record"][i]["zhenqi"].ToString();
                    temp.Time = jd["result"]["zhenqi_record"][i]["create_time"].ToString();
                    list.Add(temp);
                }
            }

            Dispatch(AreaCode.UI, UIEvent.ZhenqiChangeList, list);

        }
    }





}
