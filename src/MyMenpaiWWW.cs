/*
 * Fetches the player's menpai data, member list, daily neili records and all-menpai ranking from
 * the HTTP API, each POSTed with the stored LocalToken, and hands each parsed result to the UI
 * area through Dispatch. On enable, GetInfo runs GetUserInfo and then GetMentuData one after the
 * other under the wait panel. GetUserInfo in turn waits for GetMenpaiData when the user has a
 * menpai. GetDailyNeiliReword runs alongside them on its own. The ranking is fetched only when a
 * GetMenpaiGxRankingInfo event reaches Execute. curMenpai is the one piece of state shared between
 * calls: it is set from the user info and passed to GetMenpaiData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class MyMenpaiWWW : WWWBase
{
    /// <summary>
    /// Holds the menpai name from the last successful user-info response whose menpai_id was not
    /// "0"; any other response leaves its old value in place.
    /// </summary>
    private string curMenpai;
    void Awake()
    {
        // Awake runs once per object, before the first OnEnable, so Bind is called a single time
        // however often the object is re-enabled.
        Bind(WWWEvent.GetMenpaiGxRankingInfo);
    }

    void OnEnable()
    {
        // Both coroutines start on every enable and don't wait for each other, so the daily neili
        // total can reach the UI before, during or after the GetInfo sequence.
        StartCoroutine(GetInfo());
        StartCoroutine(GetDailyNeiliReword());
    }

    IEnumerator GetInfo()
    {
        // Request errors are only logged and the inner coroutines still finish normally, so Close
        // runs after a failed request too.
        WaitPanel.Instance.Open();
        // GetUserInfo goes first because it may itself wait on GetMenpaiData, so the menpai info
        // is dispatched before the member list request starts.
        yield return StartCoroutine(GetUserInfo());
        yield return StartCoroutine(GetMentuData());
        WaitPanel.Instance.Close();
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.GetMenpaiGxRankingInfo:
                {
                    // Each event starts an independent request, so several events in a row give
                    // overlapping requests and one ShowGxRankInfo dispatch per successful reply.
                    StartCoroutine(GetMenpaiRankData());
                    break;
                }
        }
    }

    IEnumerator GetDailyNeiliReword()
    {
        WWWForm wwwFrom = new WWWForm();
        wwwFrom.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW(HttpUrlDefine.HttpUrl + "wes/get_daliy_game_neili_record.html", wwwFrom);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            float cur = 0;
            float all = 0;
            JsonReader jr = new JsonReader(www.text);
            JsonData response = JsonMapper.ToObject(jr);
            // This endpoint signals success with the "code" key, while the other requests here
            // read "status".
            if (response["code"].ToString().Equals("1"))
            {
                for (int i = 0; i < response["data"].Count; i++)
                {
                    // TryParse sets cur to 0 when release_num isn't a number, so such a row adds
                    // nothing; for example, rows "1.5", "abc" and "2" give all = 3.5.
                    float.TryParse(response["data"][i]["release_num"].ToString(), out cur);
                    all += cur;
                }
            }
            // Sent whenever the HTTP request succeeded, even if code wasn't "1"; in that case all
            // is 0.
            Dispatch(AreaCode.UI, UIEvent.GetDailyNeiliReword, all);
        }
    }
    IEnumerator GetMenpaiRankData()
    {
        WWWForm wwwFrom = new WWWForm();
        wwwFrom.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW(HttpUrlDefine.HttpUrl + "index/get_all_menpai.html", wwwFrom);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            JsonReader jr = new JsonReader(www.text);
            JsonData response = JsonMapper.ToObject(jr);
            List<MenpaiGxCode> list = new List<MenpaiGxCode>();
            // On any status other than "1" nothing is dispatched, so the UI keeps whatever ranking
            // it already had.
            if (response["status"].ToString().Equals("1"))
            {
                for (int i = 0; i < response["result"].Count; i++)
                {
                    MenpaiGxCode code = new MenpaiGxCode();
                    code.Menpai = response["result"][i]["name"].ToString();
                    code.GxValue = response["result"][i]["total_profit"].ToString();
                    list.Add(code);
                }
                Dispatch(AreaCode.UI, UIEvent.ShowGxRankInfo, list);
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
                string menpai_id = response["result"]["menpai_id"].ToString();
                // A menpai_id of "0" is treated as having no menpai: the UI gets false and
                // GetMenpaiData is skipped.
                if (menpai_id.Equals("0"))
                {
                    Dispatch(AreaCode.UI, UIEvent.IsAddMenpai, false);
                }
                else
                {
                    Dispatch(AreaCode.UI, UIEvent.IsAddMenpai, true);
                    curMenpai = response["result"]["menpai"].ToString();
                    // Waiting here keeps GetInfo's wait panel open until the menpai info has also
                    // arrived and been dispatched.
                    yield return StartCoroutine(GetMenpaiData(curMenpai));
                }
            }
        }
    }

    IEnumerator GetMenpaiData(string menpai)
    {
        WWWForm wwwFrom = new WWWForm();
        wwwFrom.AddField("token", PlayerPrefs.GetString("LocalToken"));
        wwwFrom.AddField("menpai", menpai);
        WWW www = new WWW(HttpUrlDefine.HttpUrl + "index/get_menpai_info.html", wwwFrom);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            JsonReader jr = new JsonReader(www.text);
            JsonData response = JsonMapper.ToObject(jr);
            MyMenpaiInfo info = new MyMenpaiInfo();
            List<MentuCode> list = new List<MentuCode>();
            if (response["status"].ToString().Equals("1"))
            {
                info.RankMenpai = response["result"]["index"].ToString();
                info.GetNeiliValue = response["result"]["menpaiInfo"]["total_profit"].ToString();
                info.LastMonthAllNeili = response["result"]["menpaiInfo"]["total_profit"].ToString();
                info.LastMonthMyNeili = response["result"]["own_menpai_profit"].ToString();
                info.ChajuNeili = response["result"]["profit_gap"].ToString();
                // Each entry of menpai_place_list becomes one MentuCode row; an empty array gives
                // an empty MenpaiList.
                for (int i = 0; i < response["result"]["menpai_place_list"].Count; i++)
                {
                    MentuCode code = new MentuCode();
                    code.Name = response["result"]["menpai_place_list"][i]["nickname"].ToString();
                    code.Level = response["result"]["menpai_place_list"][i]["level_name"].ToString();
                    code.Zhiwei = response["result"]["menpai_place_list"][i]["mpname"].ToString();
                    code.ShopZhenqi = response["result"]["menpai_place_list"][i]["zhenqi"].ToString();
                    code.TudiCount = response["result"]["menpai_place_list"][i]["invite_num"].ToString();
                    list.Add(code);
                }

                info.MenpaiList = list;
                // IsAddMenpai is read again from this response's userInfo, not carried over from
                // GetUserInfo.
                string menpaiId = response["result"]["userInfo"]["menpai_id"].ToString();
                if (menpaiId.Equals("0"))
                {
                    info.IsAddMenpai = false;
                }
                else
                {
                    info.IsAddMenpai = true;
                }
                Dispatch(AreaCode.UI, UIEvent.MenpaiInfo, info);
            }
        }
    }
    IEnumerator GetMentuData()
    {
        WWWForm wwwFrom = new WWWForm();
        wwwFrom.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW(HttpUrlDefine.HttpUrl + "index/get_invite_user_info.html", wwwFrom);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            JsonReader jr = new JsonReader(www.text);
            JsonData response = JsonMapper.ToObject(jr);
            MyMenpaiInfo info = new MyMenpaiInfo();
            // Only MentuList of this MyMenpaiInfo is filled here; its other fields are not set.
            List<MentuCode> list = new List<MentuCode>();
            if (response["status"].ToString().Equals("1"))
            {
                for (int i = 0; i < response["result"].Count; i++)
                {
                    MentuCode code = new MentuCode();
                    // The "" + form turns a JSON null value into an empty string, where calling
                    // ToString() on the null entry would throw.
                    code.Name = "" + response["result"][i]["nickname"];
                    code.Suozhenqi = "" + response["result"][i]["suozhenqi"];
                    code.Suoneili = "" + response["result"][i]["suo_game_neili"];
                    list.Add(code);
                }

                info.MentuList = list;
                Dispatch(AreaCode.UI, UIEvent.MentuInfo, info);
            }
        }
    }
}
