using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Listens for AddAddress and posts a new shipping address under the stored login token.
/// </summary>
public class AddAddressWWW : WWWBase {

    private void Awake()
    {
        Bind(new int[] {WWWEvent.AddAddress });
    }
    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.AddAddress:
                StartCoroutine(AddAddress((string[])message));
                break;
        }
    }
    /// <summary>
    /// Expects two strings, the name at index 0 and the address at index 1. Failures are only
    /// logged. Once answered, the add panel is popped and the address list reloaded.
    /// </summary>
    IEnumerator AddAddress(string[] str)
    {
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        wwwForm.AddField("address", str[1]);
        wwwForm.AddField("name", str[0]);
        WWW www = new WWW("https://api.shop.example/api.php/wes/add_token_address.html", wwwForm);

        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        UIManager.Instance.PopPanel();
        Dispatch(AreaCode.WWW, WWWEvent.LoadAddressList, 0);
    }
}
