/*
 * Fetches three Qianggou order lists for the current user (succeeded, failed and in-progress),
 * turns each JSON reply into a QiangGouInfoModel and dispatches it to the UI area under its own
 * event. On enable, LoadInfo runs all three requests one after another behind WaitPanel. After
 * that, any single list can be fetched again by sending WWWEvent.GetMyQianggouItemList with an int
 * selector. Every request posts the token stored under the LocalToken PlayerPrefs key. A transport
 * error, or a status other than 1, becomes a prompt message instead of a list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

public class PurChaseHistoryWWW : WWWBase
{
    private void OnEnable()
    {
        // Runs on every enable, so reopening the object reloads all three lists.
        StartCoroutine(LoadInfo());
    }
    IEnumerator LoadInfo()
    {
        // The wait panel stays up until all three finish, because each yield return StartCoroutine
        // waits for that coroutine to complete before the next starts. The UI therefore receives
        // GetSucItem, then GetFailItem, then GetIngItem.
        WaitPanel.Instance.Open();
        yield return StartCoroutine(GetSucInfo());
        yield return StartCoroutine(GetFailInfo());
        yield return StartCoroutine(GetIngInfo());
        WaitPanel.Instance.Close();
    }

    void Awake()
    {
        // Registers the one event whose int payload chooses which list to reload.
        Bind(WWWEvent.GetMyQianggouItemList);
    }

    public override void Execute(int eventCode, object message)
    {
        if(eventCode != WWWEvent.GetMyQianggouItemList)
            return;
        // 0 reloads the in-progress list, 1 the failed list and 2 the succeeded list; any other
        // value does nothing. The cast throws if the message is not a boxed int. These single
        // reloads run without the wait panel.
        switch ((int)message)
        {
            case 0:
                StartCoroutine(GetIngInfo());
                break;
            case 1:
                StartCoroutine(GetFailInfo());
                break;
            case 2:
                StartCoroutine(GetSucInfo());
                break;
        }
    }

    IEnumerator GetSucInfo()
    {
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("token",PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW (UrlPath.QianggouSucInfo, wwwForm);
        yield return www;
        // A non-null error means the request itself failed, so the body is not parsed.
        if (www.error != null)
        {
            Debug.LogError("抢购成功列表：" + www.error);
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "无法获取抢购成功的列表信息！" + www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(reader);
            // Status 1 is success; any other status shows the server's msg text as a prompt.
            if ((int)data["status"] == 1)
            {
                QiangGouInfoModel model = new QiangGouInfoModel();
                // Each entry of result.orders becomes one QiangGouItemModel. An empty array still
                // dispatches an empty model.
                for (int i = 0; i < data["result"]["orders"].Count; i++)
                {
                    QiangGouItemModel itemModel = new QiangGouItemModel();
                    itemModel.ItemName = data["result"]["orders"][i]["name"].ToString();
                    itemModel.AllNums = data["result"]["orders"][i]["select_num"].ToString();
                    itemModel.WinningNum = data["result"]["orders"][i]["win_number"].ToString();
                    itemModel.ItemSpriteUrl = data["result"]["orders"][i]["cover_path"].ToString();
                    itemModel.ItemTime = data["result"]["orders"][i]["create_time"].ToString();
                    // price is stored times 10, so a price of 5 becomes ItemPrice 50.
                    itemModel.ItemPrice = (int)data["result"]["orders"][i]["price"]*10;
                    // Only the succeeded list fills ItemState from is_shipping and OrdersId from
                    // orders_id.
                    itemModel.ItemState = (int) data["result"]["orders"][i]["is_shipping"];
                    itemModel.OrdersId = (int) data["result"]["orders"][i]["orders_id"];
                    model.ItemList.Add(itemModel);
                }
                Dispatch(AreaCode.UI, UIEvent.GetSucItem, model);
            }
            else
            {
                Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, data["msg"].ToString());
            }
        }
    }
    
    /// <summary>
    /// Uses the same request and parsing as GetSucInfo against the fail URL, without ItemState and
    /// OrdersId, and dispatches the result as GetFailItem.
    /// </summary>
    IEnumerator GetFailInfo()
    {
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("token",PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW (UrlPath.QianggouFailInfo, wwwForm);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("抢购失败列表：" + www.error);
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "无法获取抢购失败的列表信息！" + www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(reader);
            if ((int)data["status"] == 1)
            {
                QiangGouInfoModel model = new QiangGouInfoModel();
                for (int i = 0; i < data["result"]["orders"].Count; i++)
                {
                    QiangGouItemModel itemModel = new QiangGouItemModel();
                    itemModel.ItemName = data["result"]["orders"][i]["name"].ToString();
                    itemModel.AllNums = data["result"]["orders"][i]["select_num"].ToString();
                    itemModel.WinningNum = data["result"]["orders"][i]["win_number"].ToString();
                    itemModel.ItemSpriteUrl = data["result"]["orders"][i]["cover_path"].ToString();
                    itemModel.ItemTime = data["result"]["orders"][i]["create_time"].ToString();
                    itemModel.ItemPrice = (int)data["result"]["orders"][i]["price"]*10;
                    model.ItemList.Add(itemModel);
                }
                Dispatch(AreaCode.UI, UIEvent.GetFailItem, model);
            }
            else
            {
                Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, data["msg"].ToString());
            }
        }
    }
    
    IEnumerator GetIngInfo()
    {
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("token",PlayerPrefs.GetString("LocalToken"));
        // Only this request adds type=ing, and its reply holds entries under result.list rather
        // than result.orders.
        wwwForm.AddField("type","ing");
        WWW www = new WWW (UrlPath.QianggouIngInfo, wwwForm);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("正在参与抢购列表：" + www.error);
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "无法获取正在抢购的列表信息！" + www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(reader);
            if ((int)data["status"] == 1)
            {
                QiangGouInfoModel model = new QiangGouInfoModel();
                for (int i = 0; i < data["result"]["list"].Count; i++)
                {
                    QiangGouItemModel itemModel = new QiangGouItemModel();
                    itemModel.ItemName = data["result"]["list"][i]["name"].ToString();
                    itemModel.AllNums = data["result"]["list"][i]["select_num"].ToString();
                    itemModel.ResidueCount = (int)data["result"]["list"][i]["remain_sum"];
                    itemModel.ItemSpriteUrl = data["result"]["list"][i]["cover_path"].ToString();
                    itemModel.ItemTime = data["result"]["list"][i]["create_time"].ToString();
                    itemModel.ItemPrice = (int) data["result"]["list"][i]["price"]*10;
                    // AllCount takes the raw price value, while ItemPrice keeps it times 10.
                    // AlreadyCount is AllCount minus remain_sum.
                    itemModel.AllCount = (int) data["result"]["list"][i]["price"];
                    itemModel.AlreadyCount = itemModel.AllCount - itemModel.ResidueCount;
                    // Progress is the taken fraction, rounded to four decimals through a string
                    // round-trip. For example, AllCount 10 with ResidueCount 3 gives 0.7; AllCount
                    // 3 with ResidueCount 2 gives 0.33333, formatted as "0.3333" and parsed back.
                    itemModel.Progress =
                        float.Parse((((float) (itemModel.AllCount - itemModel.ResidueCount)) / (float) itemModel.AllCount)
                            .ToString("F4"));
                    model.ItemList.Add(itemModel);
                }
                Dispatch(AreaCode.UI, UIEvent.GetIngItem, model);
            }
            else
            {
                Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, data["msg"].ToString());
            }
        }
    }
}
