/*
 * Sends a player's delivery-address requests to the shop backend and passes the results back as UI
 * events. Execute starts one coroutine per event, with SetDeliver posting the token, order id,
 * name, mobile and address, and GetDeliver posting just the token and order id. Both read the
 * token from PlayerPrefs under "LocalToken". Transport errors and server messages become prompt
 * events. A successful save pops the top panel, and a successful fetch sends the parsed address as
 * SetDeliverInfo.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class DeliverGoodsWWW : WWWBase
{
    private void Awake()
    {
        // SetDeliverGoodsInfo saves the address and GetDeliverGoodsInfo fetches it. Both expect a
        // DeliverGoodsModel as the message.
        Bind(WWWEvent.GetDeliverGoodsInfo, WWWEvent.SetDeliverGoodsInfo);
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.SetDeliverGoodsInfo:
                // The message must be a DeliverGoodsModel, or the cast throws before the coroutine
                // starts.
                StartCoroutine(SetDeliver((DeliverGoodsModel)message));
                break;
            case WWWEvent.GetDeliverGoodsInfo:
                StartCoroutine(GetDeliver((DeliverGoodsModel)message));
                break;
            default:
                break;
        }
    }

    IEnumerator SetDeliver(DeliverGoodsModel model)
    {

        WWWForm form = new WWWForm();
        form.AddField("token", PlayerPrefs.GetString("LocalToken"));
        form.AddField("orders_id", model.OrdersId);
        form.AddField("username", model.UserName);
        form.AddField("mobile", model.PhoneNum);
        form.AddField("address", model.Adress);

        WWW www = new WWW("https://shop.example/api.php/Yiyuan/write_address_to_orders.html", form);
        // Yielding the WWW object suspends the coroutine until the request completes.
        yield return www;

        // A non-null error means the request itself failed, while server-side refusals arrive in a
        // normal response and are judged by "status".
        if (www.error != null)
        {
            Debug.LogError("保存地址：" + www.error);
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "保存地址失败！" + www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData jsonData = JsonMapper.ToObject(reader);
            // The "status" field must be a JSON integer for this cast to succeed.
            if ((int)jsonData["status"] == 1)
            {
                UIManager.Instance.PopPanel();
            }
            // The server's "msg" is shown whether or not the save succeeded, after the pop on
            // success.
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, jsonData["msg"].ToString());
        }
    }

    IEnumerator GetDeliver(DeliverGoodsModel model)
    {

        WWWForm form = new WWWForm();
        form.AddField("token", PlayerPrefs.GetString("LocalToken"));
        form.AddField("orders_id", model.OrdersId);
        WWW www = new WWW("https://shop.example/api.php/Yiyuan/get_orders_address_info.html", form);
        yield return www;

        if (www.error != null)
        {
            Debug.LogError("查询地址：" + www.error);
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "查询地址失败！" + www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData jsonData = JsonMapper.ToObject(reader);
            if ((int)jsonData["status"] == 1)
            {
                // The returned model carries only the three address strings, read from
                // result.address, and its OrdersId is left unset.
                DeliverGoodsModel m = new DeliverGoodsModel();
                m.UserName = jsonData["result"]["address"]["username"].ToString();
                m.PhoneNum = jsonData["result"]["address"]["mobile"].ToString();
                m.Adress = jsonData["result"]["address"]["address"].ToString();
                Dispatch(AreaCode.UI, UIEvent.SetDeliverInfo, m);
            }

            else
            {
                Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, jsonData["msg"].ToString());
            }

        }


    }


}
