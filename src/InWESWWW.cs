/*
 * Each time this object is enabled, it posts the saved token to the Wes QR-code endpoint. A reply
 * with code "1" becomes the GetWESImg, GetWESStr and GetWES events that InWESPanel binds.
 * GetTwoCode starts only after a successful first reply, and tex is the only state kept between
 * runs.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InWESWWW : WWWBase
{
    // The QR picture last shown; it is destroyed when the next download replaces it.
    Texture tex;

    void OnEnable()
    {
        StartCoroutine(GetCode());
    }

    IEnumerator GetCode()
    {
        WWWForm form = new WWWForm();
        form.AddField("token", PlayerPrefs.GetString(PlayerLoaclInfoConst.LocalToken));
        WWW www = new WWW(GameCode.api + "Wes/get_address_qrcode.html", form);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            JsonReader temp = new JsonReader(www.text);
            JsonData jd = JsonMapper.ToObject(temp);
            // Any other code, like a network error, dispatches nothing and leaves the panel as it
            // was.
            if (jd["code"].ToString().Equals("1"))
            {
                string image_url = jd["data"]["qrcode"].ToString();
                Dispatch(AreaCode.UI, PanelEvent.GetWESImg, image_url);
                // The picture downloads in its own coroutine, so the address is dispatched without
                // waiting for it.
                StartCoroutine(GetTwoCode(image_url));

                string address = jd["data"]["address"].ToString();
                Dispatch(AreaCode.UI, PanelEvent.GetWESStr, address);
            }

        }
    }
    IEnumerator GetTwoCode(string codeUrl)
    {
        WWW www = new WWW(codeUrl);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            if (tex != null) Destroy(tex);
            tex = www.texture;
            Dispatch(AreaCode.UI, PanelEvent.GetWES, tex);
        }
    }
}
