/*
 * Fetches the fee list over HTTP each time the object is enabled. OnEnable dispatches GetFeeList
 * to the WWW area, and Execute answers it by starting a coroutine that posts the saved LocalToken.
 * A reply whose code is Const.success becomes a list of RecordList, which is dispatched to the UI
 * area under UIEvent.GetFeeList.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// Requests the fee (shaoshang) records and forwards them to FeeRecordPanel.
/// </summary>
public class FeeRecordWWW : WWWBase {
    private void Awake() {
        Bind(WWWEvent.GetFeeList);
    }

    private void OnEnable()
    {
        // Each time the page opens, the list is asked for again.
        Dispatch(AreaCode.WWW, WWWEvent.GetFeeList, 0);
    }
    public override void Execute(int eventCode, object message) {
        switch (eventCode) {
            case WWWEvent.GetFeeList:
                StartCoroutine(GetFeeList());
                break;
            default:
                break;
        }
    }

    private IEnumerator GetFeeList()
    {
        WWWForm wwwform = new WWWForm();
        wwwform.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW(UrlPath.GetFeeList, wwwform);
        yield return www;
        // On a network error only a log line is written, and no UI event is sent.
        if (null != www.error)
        {
            Debug.Log(www.error);
            yield break;
        }
        JsonData jsonRoot = JsonMapper.ToObject(new JsonReader(www.text));
        // A reply with any other code also sends nothing. An empty data array sends an empty list.
        if (jsonRoot["code"].ToString().Equals(Const.success))
        {
            List<RecordList> list = new List<RecordList>();
            for (int i = 0; i < jsonRoot["data"].Count; i++)
            {
                RecordList record = new RecordList();
                record.id = jsonRoot["data"][i]["id"].ToString();
                record.amout = jsonRoot["data"][i]["amout"].ToString();
                record.createtime = jsonRoot["data"][i]["create_time"].ToString();
                list.Add(record);
            }
            Dispatch(AreaCode.UI, UIEvent.GetFeeList, list);
        }
    }
}
