/*
 * When a SendAddressInfo event arrives with an AddressCode, its name, mobile, address and note are
 * posted with the token to save_bid_shipping.html. The server's msg text is then sent back to the
 * UI as AddressController_Back.
 */
using UnityEngine;
using System.Collections;
using LitJson;

/// <summary>
/// Sends the shipping details for an auction win when SendAddressInfo fires.
/// </summary>
public class SetWWW : WWWBase
{
    void Awake()
    {
        Bind(WWWEvent.SendAddressInfo);
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.SendAddressInfo:
                {
                    // as returns null if the message isn't an AddressCode, and SendAddressData
                    // then throws on code.Name.
                    StartCoroutine(SendAddressData(message as AddressCode));
                    break;
                }
        }
    }

    IEnumerator SendAddressData(AddressCode code)
    {
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        wwwForm.AddField("ship_name", code.Name);
        wwwForm.AddField("ship_mobile", code.Mobile);
        wwwForm.AddField("ship_address", code.Address);
        wwwForm.AddField("ship_note", code.BeizhuInfo);
        WWW www = new WWW(HttpUrlDefine.HttpUrl + "index/save_bid_shipping.html", wwwForm);

        yield return www;
        if (www.error != null)
        {
            Debug.LogError("邮寄地址页：" + www.error);
        }
        else
        {
            JsonReader jr = new JsonReader(www.text);
            JsonData response = JsonMapper.ToObject(jr);

            // msg is forwarded without checking status, so success text and failure text reach the
            // UI the same way.
            Dispatch(AreaCode.UI, UIEventCode.AddressController_Back, response["msg"].ToString());
        }
    }
}
