/*
 * Fetches the user's mwes token records and passes them to the UI. Awake binds
 * WWWEvent.MWESRecord, and each OnEnable dispatches that event to the WWW area so that Execute
 * starts the MWESRecord coroutine. The coroutine posts the saved LocalToken with token_type
 * "mwes". Only a reply whose code equals Const.success is turned into one RecordList per data
 * element and dispatched as UIEvent.GetMWesRecord, which MWESPanel renders.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using LitJson;
using System.Collections.Generic;

public class MWESWWW : WWWBase {
    private void Awake() {
        Bind(WWWEvent.MWESRecord);
    }

    private void OnEnable()
    {
        Dispatch(AreaCode.WWW, WWWEvent.MWESRecord, 0);
    }
    public override void Execute(int eventCode, object message) {
        switch (eventCode) {
            case WWWEvent.MWESRecord:
                StartCoroutine(MWESRecord());
                break;
            default:
                break;
        }
    }

    private IEnumerator MWESRecord()
    {
        WWWForm wwwform = new WWWForm();
        wwwform.AddField("token", PlayerPrefs.GetString("LocalToken"));
        wwwform.AddField("token_type", "mwes");
        WWW www = new WWW(UrlPath.GetRecordEs, wwwform);
        yield return www;
        // On a network error the error is logged and nothing is dispatched, so the panel keeps
        // what it already shows.
        if (null != www.error)
        {
            Debug.Log(www.error);
            yield break;
        }        
        JsonReader read = new JsonReader(www.text);
        JsonData jsonRoot = JsonMapper.ToObject(read);
         List<RecordList> list = new List<RecordList>();
        // A reply with any other code is dropped without a dispatch.
        if (jsonRoot["code"].ToString().Equals(Const.success))
        {
            for (int i = 0; i < jsonRoot["data"].Count; i++)
            {
                RecordList record = new RecordList();
                record.amout = jsonRoot["data"][i]["amout"].ToString();
                record.createtime = jsonRoot["data"][i]["create_time"].ToString();
                record.id = jsonRoot["data"][i]["id"].ToString();
                // Concatenating with string.Empty yields "" when the indexer returns null, where
                // ToString on the other fields would throw.
                record.touser = jsonRoot["data"][i]["touser"] + string.Empty;
                record.fromuser = jsonRoot["data"][i]["fromuser"] + string.Empty;
                record.type = jsonRoot["data"][i]["type"].ToString();
                record.toAddress = jsonRoot["data"][i]["toAddress"].ToString();
                record.status = jsonRoot["data"][i]["status"].ToString();
                record.type = jsonRoot["data"][i]["type"].ToString();
                record.tousername = jsonRoot["data"][i]["touser_nickname"].ToString();
                record.fromusername = jsonRoot["data"][i]["fromuser_nickname"].ToString();
                list.Add(record);
            }
            Dispatch(AreaCode.UI, UIEvent.GetMWesRecord, list);
        }

    }
}
