/*
 * Network handler for the shop detail flow. ShopItem and DaojuItem post the stored token and an id
 * to their detail endpoints, turn the JSON "data" object into a GoodsCode and send it back to the
 * UI as ShopItemInfo. Exchangeneili posts a purchase built from the four-slot array that
 * ShopItemPanel sends. The two detail replies differ in that one carries start_num and the other
 * description, and the panel uses this to tell them apart. Request errors are only logged.
 */
using LitJson;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ShopItemWWW : WWWBase
{

    // Use this for initialization
    void Awake()
    {
        Bind(
        WWWEvent.ShopItem,
        WWWEvent.Exchangeneili,
		WWWEvent.DaojuItem
        );
    }
public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.ShopItem:
                StartCoroutine(GetShopItemInfo(message.ToString()));
                break;

			case WWWEvent.DaojuItem:
				StartCoroutine(GetDaojuItemInfo(message.ToString()));
				break;

            case WWWEvent.Exchangeneili:
                // `as` gives null for any other type, and BuyMiji then throws on arr[3].
                StartCoroutine(BuyMiji(message as string[]));
                break;
        }
    }

    IEnumerator GetShopItemInfo(string id)
    {
        WWWForm wwwform = new WWWForm();
        wwwform.AddField("token", PlayerPrefs.GetString("LocalToken"));
        wwwform.AddField("id", id);
        WWW www = new WWW(UrlPath.ShopItemInfo, wwwform);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            JsonReader jsonReader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(jsonReader);
            GoodsCode gd = new GoodsCode();
            // Each key read here must exist; LitJson's indexer throws on a missing key, and
            // ToString gives the value as text.
            gd.ImagePath = data["data"]["cover_path"].ToString();
            gd.Name = data["data"]["name"].ToString();
            gd.Num = data["data"]["num"].ToString();
            gd.Price = data["data"]["price"].ToString();
            gd.Id = data["data"]["id"].ToString();
            // start_num is filled only in this reply, and ShopItemPanel shows it as the starting
            // quantity.
            gd.Startnum = data["data"]["start_num"].ToString();
            Dispatch(AreaCode.UI, UIEvent.ShopItemInfo, gd);
        }


    }

	IEnumerator GetDaojuItemInfo(string id)
	{
		WWWForm wwwform = new WWWForm();
		wwwform.AddField("token", PlayerPrefs.GetString("LocalToken"));
		wwwform.AddField("id", id);
		WWW www = new WWW(UrlPath.DaojuItemInfo, wwwform);
		yield return www;
		if (www.error != null)
		{
			Debug.Log(www.error);
		}
		else
		{
			JsonReader jsonReader = new JsonReader(www.text);
			JsonData data = JsonMapper.ToObject(jsonReader);
			GoodsCode gd = new GoodsCode();
			gd.ImagePath = data["data"]["cover_path"].ToString();
			gd.Name = data["data"]["name"].ToString();
			gd.Num = data["data"]["num"].ToString();
			gd.Price = data["data"]["price"].ToString();
			gd.Id = data["data"]["id"].ToString();
			// Set only here; a non-empty value switches ShopItemPanel to its "道具" layout.
			gd.Description = data["data"]["description"].ToString();
			Dispatch(AreaCode.UI, UIEvent.ShopItemInfo, gd);
		}


	} 

    /// <summary>
    /// 支付配置  0、商品id  1、类型mwes或者wes  2、数量  3、支付密码
    /// </summary>
    IEnumerator BuyMiji(string[] arr)
    {
        WWWForm wwwform = new WWWForm();
        wwwform.AddField("token", PlayerPrefs.GetString("LocalToken"));
        // arr[3] is the password and arr[0] the id, which int.Parse requires to be numeric.
        wwwform.AddField("pay_password", arr[3]);
        wwwform.AddField("id", int.Parse(arr[0]));
        WWW www;
        // The mode comes from the label at UpBg/Text under this handler's own transform, the same
        // path ShopItemPanel uses for its header.
        if (transform.Find("UpBg/Text").GetComponent<Text>().text.Equals("道具"))
        {
            wwwform.AddField("type", "wes");
            // "道具" purchases ignore arr[1] and arr[2]: the type is always wes and num is 1.
            wwwform.AddField("num", 1);
            www = new WWW(UrlPath.BuyDaoju, wwwform);
            yield return www;

        }
        else
        {
            wwwform.AddField("type", arr[1]);
            // num is posted as the panel's displayed text, unparsed.
            wwwform.AddField("num", arr[2]);
            www = new WWW(UrlPath.BuyMiji, wwwform);
            yield return www;
        }


        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            JsonReader jsonReader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(jsonReader);
            // The server message is shown whatever it says; only the exact text "成功" also pushes
            // JieshaoPanel.
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, data["msg"].ToString());
            if(data["msg"].ToString().Equals("成功"))
            {
                UIManager.Instance.PushPanel(UIPanelType.JieshaoPanel);
            }
        }
    }
}
