/*
 * The request carries only the token and goes to UrlPath.GetShippingUrl, not to a path under
 * HttpUrlDefine.HttpUrl. Only a status "1" reply dispatches, with a ShippingCode built from
 * ship_mobile and ship_address. Each GetGoodsShippingInfo event starts one fresh request, and the
 * event's message is not used.
 */
using UnityEngine;
using System.Collections;
using LitJson;

/// <summary>
/// On GetGoodsShippingInfo fetches the won lot's shipping info and sends it as MyGoodsShippingInfo.
/// </summary>
public class ShippingInfoWWW : WWWBase
{
    void Awake()
    {
        Bind(WWWEvent.GetGoodsShippingInfo);
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.GetGoodsShippingInfo:
                {
                    StartCoroutine(GetShippingData());
                    break;
                }
        }
    }

    IEnumerator GetShippingData()
    {
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("token", PlayerPrefs.GetString("LocalToken"));

        WWW www = new WWW(UrlPath.GetShippingUrl, wwwForm);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("发货详情页" + www.error);
        }
        else
        {
            JsonReader jr = new JsonReader(www.text);
            JsonData response = JsonMapper.ToObject(jr);
            if (response["status"].ToString().Equals("1"))
            {
                ShippingCode code = new ShippingCode();
                // ship_mobile is stored as Number; no other response fields are read.
                code.Number = response["result"]["ship_mobile"].ToString();
                code.Address = response["result"]["ship_address"].ToString();
                Dispatch(AreaCode.UI, UIEvent.MyGoodsShippingInfo, code);
            }
        }
    }
}
