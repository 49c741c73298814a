/*
 * Fetches the user's neili balance and record list and sends them to the UI as MakiRecordInfo.
 * Each record pairs a get_time with the game_neili amount gained.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// 内力定制模块
/// </summary>
public class MakiNumWWW : WWWBase
{

    void OnEnable()
    {
        StartCoroutine(GetUserData());
    }

    //获得记录
    IEnumerator GetUserData()
    {
        WWWForm wWWForm = new WWWForm();
        wWWForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW("https://game-api.example/api.php/index/get_qb_recode.html", wWWForm);

        yield return www;

        if (www.error != null)
        {
            Debug.LogError("练功房：" + www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData jsonData = JsonMapper.ToObject(reader);

            AllRecordInfoCode allRecordInfoCode = new AllRecordInfoCode();
            List<MakiRecordCode> makiRecordCodeList = new List<MakiRecordCode>();

            // The status field is not checked before "result" is read.
            allRecordInfoCode.NeiliValue = jsonData["result"]["game_neili"].ToString();

            // When the record array is empty, MakiRecordList is never assigned and keeps
            // AllRecordInfoCode's default value.
            if (jsonData["result"]["game_neili_record"].Count > 0)
            {
                for (int i = 0; i < jsonData["result"]["game_neili_record"].Count; i++)
                {

                    MakiRecordCode makiRecordCode = new MakiRecordCode();
                    makiRecordCode.StartTime = jsonData["result"]["game_neili_record"][i]["get_time"].ToString();
                    // get_time goes into StartTime and game_neili into GetData.
                    makiRecordCode.GetData = jsonData["result"]["game_neili_record"][i]["game_neili"].ToString();

                    makiRecordCodeList.Add(makiRecordCode);
                }
                allRecordInfoCode.MakiRecordList = makiRecordCodeList;
            }

            // Sent for any reply without a transport error, with or without records.
            Dispatch(AreaCode.UI, UIEvent.MakiRecordInfo, allRecordInfoCode);
        }
    }
}
