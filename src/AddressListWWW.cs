/*
 * Network side of the address list. Each time its object is enabled, it posts the stored token to
 * fetch the user's addresses and dispatches them to the UI as a list of AddressGet. It also
 * handles WWWEvent.SendGoodsWWW by posting the token, order id, address id and type, then showing
 * the reply's msg field as a prompt and popping the top panel. Request errors are only logged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
public class AddressListWWW : WWWBase
{

    private void Awake()
    {
        Bind(new int[] {WWWEvent.SendGoodsWWW });
    }
    private void OnEnable()
    {
        StartCoroutine(GetAddressList());
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.SendGoodsWWW:
                StartCoroutine(SendGoods(message as string[]));
                break;
        }
    }
    IEnumerator SendGoods(string[] str)
    {
        WWWForm wwwForm = new WWWForm();

        wwwForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        wwwForm.AddField("order_id", str[0]);
        // With no address picked the id is null, which the form cannot take: it goes as empty.
        wwwForm.AddField("shipping_id", str[1] ?? string.Empty);
        wwwForm.AddField("type",str[2]);
        WWW www = new WWW("https://api.shop.example/api.php/wes/add_bid_success_shipping.html", wwwForm);
        yield return www;
        if(www.error!=null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            LitJson.JsonReader r = new LitJson.JsonReader(www.text);
            LitJson.JsonData d = JsonMapper.ToObject(r);
            // The reply is read as a JSON object with a msg field, and that text is shown whatever
            // outcome it reports.
            Dispatch(AreaCode.UI,UIEvent.OpenPromptMessage,d["msg"].ToString());
            UIManager.Instance.PopPanel();
        }
    }
    IEnumerator GetAddressList()
    {
        WWWForm wwwFrom = new WWWForm();
        wwwFrom.AddField("token",PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW("https://api.shop.example/api.php/wes/get_user_shipping_address.html", wwwFrom);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            LitJson.JsonReader r = new LitJson.JsonReader(www.text);
            LitJson.JsonData j = JsonMapper.ToObject(r);
            List<AddressGet> addressInfo = new List<AddressGet>();
            // Each element of the reply's data array becomes one AddressGet, with its mobile field
            // stored as phonenum and type left unset; an empty array dispatches an empty list.
            for(int i = 0; i < j["data"].Count; i++)
            {
                AddressGet info = new AddressGet();
                info.name = j["data"][i]["name"].ToString();
                info.id = j["data"][i]["id"].ToString();
                info.phonenum = j["data"][i]["mobile"].ToString();
                info.address= j["data"][i]["address"].ToString();
                addressInfo.Add(info);
            }
            Dispatch(AreaCode.UI,UIEvent.GetAddressList,addressInfo);

        }
    }
}
