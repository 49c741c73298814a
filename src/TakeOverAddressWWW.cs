/*
 * Receives an AddressGet through WWWEvent.TakeOverAddress and posts it as a form along with the
 * locally stored token. On success it closes the top panel, and otherwise it logs the error.
 */
using UnityEngine;
using System.Collections;

public class TakeOverAddressWWW : WWWBase {

	private void Awake()
    {
        Bind(WWWEvent.TakeOverAddress);
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.TakeOverAddress:
                StartCoroutine(TakeOverAddress(message as AddressGet));
                break;
        }
    }

    IEnumerator TakeOverAddress(AddressGet info) {
		WWWForm wwwFrom = new WWWForm();
		wwwFrom.AddField("token", PlayerPrefs.GetString("LocalToken"));
		wwwFrom.AddField("name", info.name);
		wwwFrom.AddField("mobile", info.phonenum);
		wwwFrom.AddField("address", info.address);
		// The id is added only when present and is sent as an integer parsed from the label text.
		if (!string.IsNullOrEmpty(info.id))
		{
			wwwFrom.AddField("id", int.Parse(info.id));
		}
		WWW www = new WWW("https://api.shop.example/api.php/wes/add_user_shipping_address.html", wwwFrom);
		// Waits until the request finishes before its error is read.
		yield return www;
		if (www.error != null)
		{
			Debug.LogError(www.error);
		}
		else
		{
			UIManager.Instance.PopPanel();
		}
	}
	}
