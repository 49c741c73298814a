/*
 * Loads the data for the broker home screen with three server calls: the player's current balance,
 * the one-yuan flash-sale goods on offer, and the ten most recent draws. LoadInfo runs them one
 * after another behind the wait panel. Each call posts the saved LocalToken, parses the LitJson
 * reply and dispatches its result to the UI area under its own event code. A network error or a
 * status other than 1 is shown as a prompt message instead, and the wait panel still closes
 * afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using LitJson;

/// <summary>
/// 进入经纪人之家
/// </summary>
public class NeiliBrokerOutWWW : WWWBase
{

    private void OnEnable()
    {
        // Runs on every enable, so all three requests are repeated each time the object is shown.
        StartCoroutine(LoadInfo());
    }

    IEnumerator LoadInfo()
    {
        WaitPanel.Instance.Open();

        // Yielding each nested coroutine makes a request start only after the previous one has
        // finished, so the three replies reach the UI in this order.
        yield return StartCoroutine(GetNeiliData());
        yield return StartCoroutine(GetItemList());
        yield return StartCoroutine(GetRankItem());

        // This line is reached even when a request failed, because the failure paths only dispatch
        // a prompt.
        WaitPanel.Instance.Close();

    }

    IEnumerator GetNeiliData()
    {
        WWWForm wwwForm = new WWWForm();

        wwwForm.AddField("token", PlayerPrefs.GetString("LocalToken"));

        WWW www = new WWW("https://t.appserver.example/api.php/index/get_user_info.html", wwwForm);

        yield return www;

        if (www.error != null)
        {
            Debug.LogError("首页内力：" + www.error);

            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "当前内力值！" + www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(reader);

            // Here the status sits inside result and is compared as text, unlike the two list
            // calls, which read a top-level status as an integer.
            if (data["result"]["status"].ToString().Equals("1"))
            {
                // The value under wes is passed on as a string to whatever is bound to
                // NeiliBrokerOutData.
                Dispatch(AreaCode.UI, UIEvent.NeiliBrokerOutData, data["result"]["wes"].ToString());
            }
            else
            {
                Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, data["msg"].ToString());
            }

        }
    }

    /// <summary>
    /// 获取一元抢购的商品列表
    /// </summary>
    /// <returns></returns>
    IEnumerator GetItemList()
    {
        WWWForm form = new WWWForm();


        form.AddField("token", PlayerPrefs.GetString("LocalToken"));

        WWW www = new WWW("https://t.appserver.example/api.php/Yiyuan/get_yyg_goods_list.html", form);

        yield return www;

        if (www.error != null)
        {
            Debug.LogError("获取一元抢购商品列表：" + www.error);
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "获取一元抢购商品列表失败！" + www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);

            JsonData data = JsonMapper.ToObject(reader);

            // The cast reads status as a JSON integer; any value other than 1 shows the server's
            // msg instead of a list.
            if ((int)data["status"] == 1)
            {
                QiangGouInfoModel qiangGouInfoModel = new QiangGouInfoModel();
                for (int i = 0; i < data["result"]["ing_yyg_goods"].Count; i++)
                {
                    QiangGouItemModel qiangGouItemModel = new QiangGouItemModel();
                    qiangGouItemModel.ItemName = data["result"]["ing_yyg_goods"][i]["name"].ToString();
                    // price is the number of shares, and the displayed price is ten times it. With
                    // price 5 and remain_sum 2 this gives ItemPrice 50, AllCount 5, ResidueCount 2
                    // and AlreadyCount 3.
                    qiangGouItemModel.ItemPrice = (int)data["result"]["ing_yyg_goods"][i]["price"] * 10;
                    qiangGouItemModel.ItemTime = data["result"]["ing_yyg_goods"][i]["end_time"].ToString();
                    qiangGouItemModel.Id = (int)data["result"]["ing_yyg_goods"][i]["id"];
                    qiangGouItemModel.AllCount = (int)data["result"]["ing_yyg_goods"][i]["price"];
                    qiangGouItemModel.ResidueCount = (int)data["result"]["ing_yyg_goods"][i]["remain_sum"];
                    qiangGouItemModel.AlreadyCount = (int)data["result"]["ing_yyg_goods"][i]["price"] - (int)data["result"]["ing_yyg_goods"][i]["remain_sum"];
                    // Share of the goods sold, as a fraction rounded to four decimals by
                    // formatting and reparsing in the same culture: 3 of 5 gives 0.6, and 1 of 3
                    // gives 0.3333.
                    qiangGouItemModel.Progress = float.Parse(((float)(qiangGouItemModel.AllCount - qiangGouItemModel.ResidueCount) / (float)qiangGouItemModel.AllCount).ToString("F4"));
                    qiangGouItemModel.ItemSpriteUrl = data["result"]["ing_yyg_goods"][i]["cover_path"].ToString();
                    qiangGouInfoModel.ItemList.Add(qiangGouItemModel);
                }

                Dispatch(AreaCode.UI, UIEvent.GetQiangGouItemList, qiangGouInfoModel);
            }
            else
            {
                Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, data["msg"].ToString());
            }
        }
    }

    /// <summary>
    /// 获取最近10件一元抢购中奖的商品
    /// </summary>
    /// <returns></returns>
    IEnumerator GetRankItem()
    {
        WWWForm wwwForm = new WWWForm();

        wwwForm.AddField("token", PlayerPrefs.GetString("LocalToken"));

        WWW www = new WWW("https://t.appserver.example/api.php/Yiyuan/get_already_goods_top_ten.html", wwwForm);

        yield return www;

        if (www.error != null)
        {
            Debug.LogError("获取最近10件开奖物品：" + www.error);
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "获取最近10件开奖物品失败！" + www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);

            JsonData data = JsonMapper.ToObject(reader);

            if ((int)data["status"] == 1)
            {
                QiangGouInfoModel qiangGouInfoModel = new QiangGouInfoModel();
                // Rows here are built only from the winner fields, so price, counts and progress
                // keep their defaults in these models.
                for (int i = 0; i < data["result"]["list"].Count; i++)
                {
                    QiangGouItemModel qiangGouItemModel = new QiangGouItemModel();

                    qiangGouItemModel.WinningNum = data["result"]["list"][i]["win_number"].ToString();
                    qiangGouItemModel.ItemSpriteUrl = data["result"]["list"][i]["cover_path"].ToString();
                    qiangGouItemModel.ItemName = data["result"]["list"][i]["name"].ToString();
                    qiangGouItemModel.UserName = data["result"]["list"][i]["nickname"].ToString();

                    qiangGouInfoModel.ItemList.Add(qiangGouItemModel);
                }

                Dispatch(AreaCode.UI, UIEvent.GetQianggouRankItemList, qiangGouInfoModel);
            }
            else
            {
                Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, data["msg"].ToString());
            }
        }
    }
}
