/*
 * Fetches the user's balance and fee figures and the token transfer history from two POST
 * endpoints, sending the token saved in PlayerPrefs under LocalToken. Both requests start each
 * time the component is enabled, and a WESRecord event starts another record request. Successful
 * responses are parsed with LitJson and dispatched to the UI area, where WESPanel handles
 * SetWESVa, SetFeeBtn and GetWesRecord.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class WESWWW : WWWBase
{
    private void Awake()
    {
        Bind(WWWEvent.WESRecord);
    }

    private void OnEnable()
    {
        StartCoroutine(WESRecord());
        StartCoroutine(GetUserInfo());
    }

    /// <summary>
    /// WESRecord starts a new record request.
    /// </summary>
    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.WESRecord:
                StartCoroutine(WESRecord());
                break;
        }
    }

    IEnumerator GetUserInfo()
    {
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW("https://api.rewardvideo.example/api.php/index/get_user_info.html", wwwForm);
        yield return www;
        // On a network error the message is logged and nothing is dispatched, so the panel keeps
        // its last balance and fee state.
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            JsonReader jr = new JsonReader(www.text);
            JsonData js = JsonMapper.ToObject(jr);
            UserInfo temp = new UserInfo();
            // Only status "1" dispatches. The fee array is built in the order fee then amount,
            // which is the order SetFeeBtn expects.
            if (js["result"]["status"].ToString().Equals("1"))
            {
                Dispatch(AreaCode.UI, UIEvent.SetWESVa, js["result"]["wes"].ToString());
                string[] str = new string[2];
                str[0] = js["result"]["shaoshang_fee"].ToString();
                str[1] = js["result"]["shaoshang_wes"].ToString();
                Dispatch(AreaCode.UI, UIEvent.SetFeeBtn, str);
            }
        }
    }

    IEnumerator WESRecord()
    {
        WWWForm wwwform = new WWWForm();
        wwwform.AddField("token", PlayerPrefs.GetString("LocalToken"));
        wwwform.AddField("token_type","wes");
        WWW www = new WWW("https://api.rewardvideo.example/api.php/wes/get_transfer_record.html",wwwform);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
            // On error the coroutine ends without dispatching, so no rows are added.
            yield break;
        }
        JsonReader jr = new JsonReader(www.text);
        JsonData js = JsonMapper.ToObject(jr);
        List<RecordList> list = new List<RecordList>();
        // When code is not "1", nothing is dispatched. With code "1" and an empty data array, an
        // empty list is still dispatched; it adds no rows but still advances the panel's page
        // counter.
        if (js["code"].ToString().Equals("1"))
        {
            for (int i = 0; i < js["data"].Count; i++)
            {
                RecordList rl = new RecordList();
                // Appending string.Empty turns each JsonData value into its string form. The
                // response keys create_time, touser_nickname, fromuser_nickname and shenhe map to
                // fields with different names.
                rl.amout = js["data"][i]["amout"]+ string.Empty;
                rl.createtime = js["data"][i]["create_time"] + string.Empty;
                rl.id = js["data"][i]["id"] + string.Empty;
                rl.touser = js["data"][i]["touser"] + string.Empty;
                rl.fromuser = js["data"][i]["fromuser"] + string.Empty;
                rl.type = js["data"][i]["type"] + string.Empty;
                rl.toAddress = js["data"][i]["toAddress"] + string.Empty;
                rl.status = js["data"][i]["status"] + string.Empty;
                rl.type = js["data"][i]["type"] + string.Empty;
                rl.tousername = js["data"][i]["touser_nickname"] + string.Empty;
                rl.fromusername = js["data"][i]["fromuser_nickname"] + string.Empty;
                rl.shehe = js["data"][i]["shenhe"] + string.Empty;
                list.Add(rl);
            }
            Dispatch(AreaCode.UI, UIEvent.GetWesRecord,list );
        }
    }
}
