/*
 * On a ShowDays request event, posts the saved token to the grade-info endpoint. It turns each
 * element of the reply's result array into a LevelStatus and dispatches the list as
 * UIEvent.ShowDays.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelWWW : WWWBase
{
    private void Awake()
    {
        Bind(WWWEvent.ShowDays);
    }

    public override void Execute(int eventCode, object message)
    {

        switch (eventCode)
        {
            case WWWEvent.ShowDays:
                {
                    StartCoroutine(ShowDays());
                    break;
                }
        }
    }

    /// <summary>
    /// 获取砖位晋级数据
    /// </summary>
    IEnumerator ShowDays()
    {
        WWWForm wwwForm = new WWWForm();

        wwwForm.AddField("token", PlayerPrefs.GetString(PlayerLoaclInfoConst.LocalToken));

        WWW www = new WWW(GameCode.api + "index/give_grade_info.html", wwwForm);

        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            List<LevelStatus> ls = new List<LevelStatus>();

            JsonReader reader = new JsonReader(www.text);
            JsonData jd = JsonMapper.ToObject(reader);

            // The reply's code is not read. The loop expects result to be an array and every entry
            // to have all five keys, since a missing key makes LitJson's indexer throw, and then
            // the list is never dispatched.
            for (int i = 0; i < jd["result"].Count; i++)
            {
                LevelStatus item = new LevelStatus();
                // ToString turns numeric JSON values into their text, so a day of 7 is stored as
                // "7".
                item.PicAddress = jd["result"][i]["pic"].ToString();
                item.Grade = jd["result"][i]["grade"].ToString();
                item.GradeName = jd["result"][i]["grade_name"].ToString();
                item.DayNeed = jd["result"][i]["day"].ToString();
                item.ZhenqiNeed = jd["result"][i]["need_zhenqi"].ToString();

                ls.Add(item);
            }
            // This is dispatched even when the array is empty, in which case ShowDays receives
            // an empty list.
            Dispatch(AreaCode.UI, UIEvent.ShowDays, ls);
        }
    }
}
