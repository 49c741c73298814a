/*
 * Loads two lists of the player's miji orders from the same endpoint, told apart by the type form
 * field, and sends each list to the UI. GetInfo runs the type 1 request and then the type 0
 * request under the wait panel, so OverMijiInfo is always dispatched before IngMijiInfo. Only the
 * type 0 items are read for a progress array, which becomes JinduList.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class MyMijiWWW : WWWBase
{

    /// <summary>
    /// Runs on each enable, so reopening the object refetches both lists.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine(GetInfo());
    }

    IEnumerator GetInfo()
    {
        WaitPanel.Instance.Open();
        yield return StartCoroutine(GetBeforeMijiData());
        yield return StartCoroutine(GetCurrentMijiData());
        WaitPanel.Instance.Close();
    }

    /// <summary>
    /// 获取已购买的秘籍
    /// </summary>
    /// <returns></returns>
    IEnumerator GetBeforeMijiData()
    {
        WWWForm wwwFrom = new WWWForm();
        wwwFrom.AddField("token", PlayerPrefs.GetString("LocalToken"));
        // type 1 selects the list dispatched as OverMijiInfo; GetCurrentMijiData sends 0 for the
        // other list.
        wwwFrom.AddField("type", 1);
        WWW www = new WWW(HttpUrlDefine.HttpUrl + "index/get_own_success_bid_order.html", wwwFrom);
        yield return www;

        if (www.error != null)
        {
            Debug.LogError("我的秘籍信息：" + www.error);
        }
        else
        {
            JsonReader jr = new JsonReader(www.text);
            JsonData response = JsonMapper.ToObject(jr);

            List<MijiCode> codeList = new List<MijiCode>();

            // A status other than "1" dispatches nothing, while an empty result array dispatches
            // an empty list.
            if (response["status"].ToString().Equals("1"))
            {
                for (int i = 0; i < response["result"].Count; i++)
                {
                    MijiCode code = new MijiCode();

                    // Name and image sit under each item's nested info object, while count is read
                    // from the item itself.
                    code.MijiName = response["result"][i]["info"]["goods_name"].ToString();
                    code.MijiCount = response["result"][i]["count"].ToString();
                    code.ImageUrl = response["result"][i]["info"]["goods_img"].ToString();

                    codeList.Add(code);
                }
                Dispatch(AreaCode.UI, UIEvent.OverMijiInfo, codeList);
            }
        }
    }

    /// <summary>
    /// 获取当前的秘籍
    /// </summary>
    /// <returns></returns>
    IEnumerator GetCurrentMijiData()
    {
        WWWForm wwwFrom = new WWWForm();
        wwwFrom.AddField("token", PlayerPrefs.GetString("LocalToken"));
        wwwFrom.AddField("type", 0);
        WWW www = new WWW(HttpUrlDefine.HttpUrl + "index/get_own_success_bid_order.html", wwwFrom);
        yield return www;

        if (www.error != null)
        {
            Debug.LogError("我的秘籍信息：" + www.error);
        }
        else
        {
            JsonReader jr = new JsonReader(www.text);
            JsonData response = JsonMapper.ToObject(jr);

            List<MijiCode> codeList = new List<MijiCode>();

            if (response["status"].ToString().Equals("1"))
            {
                for (int i = 0; i < response["result"].Count; i++)
                {
                    MijiCode code = new MijiCode();

                    List<string> jinduList = new List<string>();
                    // Progress entries are copied as strings in server order, one per array
                    // element; for example, [10, 20] gives "10" and "20".
                    for (int j = 0; j < response["result"][i]["progress"].Count; j++)
                    {
                        jinduList.Add(response["result"][i]["progress"][j].ToString());
                    }
                    code.JinduList = jinduList;
                    code.MijiName = response["result"][i]["info"]["goods_name"].ToString();
                    code.MijiCount = response["result"][i]["count"].ToString();
                    code.ImageUrl = response["result"][i]["info"]["goods_img"].ToString();

                    codeList.Add(code);
                }
                Dispatch(AreaCode.UI, UIEvent.IngMijiInfo, codeList);
            }
        }
    }
}
