/*
 * Network side of the number popup. GetRandNums posts the goods id, count and token, and returns
 * the server's select_num string to the UI as UIEvent.GetRandNums. surePay posts that string with
 * the goods id to pay. A successful payment pops the top panel and requests a reload of the item's
 * info through GetQianggouItemInfo. Both handlers cast the payload to QiangGouItemModel; transport
 * errors are logged and shown as prompts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

public class RandNumWWW : WWWBase
{
    void Awake()
    {
        Bind(WWWEvent.GetRandNums,WWWEvent.SurePay);
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.GetRandNums:
                StartCoroutine(GetRandNums((QiangGouItemModel)message));
                break;
            case WWWEvent.SurePay:
                StartCoroutine(surePay((QiangGouItemModel)message));
                break;
            default:
                break;
        }
    }

    IEnumerator GetRandNums(QiangGouItemModel model)
    {
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("goods_id",model.Id);
        wwwForm.AddField("num",model.Count);
        wwwForm.AddField("token",PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW (UrlPath.GetRandNums, wwwForm);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("获取一元抢购随机码：" + www.error);
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "获取一元抢购随机码失败！" + www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(reader);
            if ((int)data["status"] == 1)
            {
                string num = data["result"]["select_num"].ToString();
                // A fresh model carries the request's Count and Id back along with the new number
                // string, so the panel's next refresh or payment reuses the same values.
                QiangGouItemModel _model = new QiangGouItemModel();
                _model.Count = model.Count;
                _model.AllNums = num;
                _model.Id = model.Id;
                Dispatch(AreaCode.UI, UIEvent.GetRandNums, _model);
            }
            else
            {
                Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, data["msg"].ToString());
            }
        }
    }

    IEnumerator surePay(QiangGouItemModel model)
    {
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("token",PlayerPrefs.GetString("LocalToken"));
        wwwForm.AddField("select_num",model.AllNums);
        wwwForm.AddField("goods_id",model.Id);
        WWW www = new WWW (UrlPath.SurePay, wwwForm);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("抢购支付失败：" + www.error);
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "抢购支付失败！" + www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(reader);
            // The server's msg is shown whatever the status, with an exclamation mark appended.
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, data["msg"].ToString() + "!");
            // Only on status 1 is the top panel closed and the item's info requested again by
            // goods id.
            if ((int)data["status"] == 1)
            {
                UIManager.Instance.PopPanel();
                Dispatch(AreaCode.WWW, WWWEvent.GetQianggouItemInfo,model.Id);
            }
        }
    }
}
