/*
 * Fetches a shop goods list when GetShopMenpaiMijiInfo arrives. The event message is read as an
 * integer menpai number that picks both the endpoint and the label. 0 asks getDaoju.html with only
 * the token, and any other number adds a menpai field and asks getBook.html. Each row of data
 * becomes a GoodsCode, and the list is sent to the UI under the menpai enum name.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class ShopWWW : WWWBase {
    void Awake()
    {
        Bind(WWWEvent.GetShopMenpaiMijiInfo);
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.GetShopMenpaiMijiInfo:
                {
                    // message.ToString() must give an integer string such as "3"; otherwise
                    // int.Parse throws, and a null message fails on ToString.
                    StartCoroutine(GetGoodsData(int.Parse(message.ToString())));
                    break;
                }
        }
    }

    IEnumerator GetGoodsData(int menpai)
    {
        WWWForm wWForm = new WWWForm();
        wWForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www;
        if (menpai == 0)
        {
            www = new WWW(HttpUrlDefine.HttpUrl + "wes/getDaoju.html", wWForm);
        }
        else
        {
            wWForm.AddField("menpai", menpai);
            www = new WWW(HttpUrlDefine.HttpUrl + "Wes/getBook.html", wWForm);
        }

        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            JsonReader jr = new JsonReader(www.text);
            JsonData response = JsonMapper.ToObject(jr);

            MenPaiGoodsCode MenpaiGoods = new MenPaiGoodsCode();
            List<GoodsCode> list = new List<GoodsCode>();
            // The data array is read directly, with no status check.
            for (int i = 0; i < response["data"].Count; i++)
            {
                string id = response["data"][i]["id"].ToString();
                string num = response["data"][i]["num"].ToString();
                string description = response["data"][i]["description"].ToString();
                string price = response["data"][i]["price"].ToString();
                string startNum = response["data"][i]["start_num"].ToString();
                string image = response["data"][i]["cover_path"].ToString();
                // The constructor takes price before description, in a different order from the
                // one the fields are read in above.
                GoodsCode code = new GoodsCode(id, num, price, description, startNum, image);
                list.Add(code);
            }
            // Casting to the menpai enum gives the member's name; a number with no named member
            // prints as its digits.
            MenpaiGoods.Menpai = ((global::menpai)menpai).ToString();
            MenpaiGoods.GoodsList = list;
            Dispatch(AreaCode.UI, UIEventCode.IntegralShopController_FillGoods, MenpaiGoods);
        }
    }
}
