/*
 * Loads the user's successful auction bids and sends them to the UI as a list of AuctionCode.
 * Image and order-address links are built by prefixing the reply's host value. The wrapper
 * coroutine closes the wait panel once the request has finished, whatever its outcome; it does not
 * open the panel itself.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class MyAuctionCountInfoWWW : WWWBase
{

    void OnEnable()
    {
        StartCoroutine( GetMyAuctionGoodsData());
    }

    IEnumerator GetMyAuctionGoodsData()
    {
        // Yielding on the inner coroutine keeps the panel up until the request has ended, whether
        // it failed or succeeded.
        yield return StartCoroutine(getMyAuctionGoodsData());

        WaitPanel.Instance.Close();
    }
    IEnumerator getMyAuctionGoodsData()
    {
        WWWForm wWWForm = new WWWForm();
        wWWForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        
        WWW www = new WWW("https://game-api.example/api.php/index/get_user_bid_record.html" , wWWForm);

        yield return www;


        if (www.error != null)
        {
            Debug.LogError("竞拍成功记录：" + www.error);
        }
        else
        {

            JsonReader jsonReader = new JsonReader(www.text);
            JsonData jsonData = JsonMapper.ToObject(jsonReader);

            if (jsonData["status"].ToString().Equals("1"))
            {


                List<AuctionCode> list = new List<AuctionCode>();

                for (int i = 0; i < jsonData["result"]["user_bid_record"].Count; i++)
                {

                    AuctionCode auctionCode = new AuctionCode();
                    auctionCode.Name = jsonData["result"]["user_bid_record"][i]["name"].ToString();
                    auctionCode.Price = jsonData["result"]["user_bid_record"][i]["money"].ToString();
                    auctionCode.Jieshao = jsonData["result"]["user_bid_record"][i]["description"].ToString();
                    auctionCode.EndTime = jsonData["result"]["user_bid_record"][i]["create_time"].ToString();
                    // host and cover_path are joined with no separator, so one of them must supply
                    // the slash.
                    auctionCode.Image = jsonData["result"]["host"].ToString() + jsonData["result"]["user_bid_record"][i]["cover_path"].ToString();

                    auctionCode.Is_shiping = jsonData["result"]["user_bid_record"][i]["is_shipping"].ToString();
                    // Builds the address-entry page for this bid from host, the stored token and
                    // order_no. order_no is joined through its string form, so the token goes into
                    // the link as plain path text.
                    auctionCode.GoodsUrl = jsonData["result"]["host"].ToString() + "/wap.php/address/add_order_address/token/" + PlayerPrefs.GetString("LocalToken") + "/order_no/" + jsonData["result"]["user_bid_record"][i]["order_no"];

                    // int.Parse throws on a non-integer id, which ends the coroutine before the
                    // list is dispatched.
                    auctionCode.Id = int.Parse(jsonData["result"]["user_bid_record"][i]["id"].ToString());
                    list.Add(auctionCode);
                }//ENd for
                Dispatch(AreaCode.UI,  UIEvent.ShowMyAuctionGoodsInfo_Suc , list);

            }
        }
        // Disposing the WWW frees its resources on every path, after either the error or the
        // parsed reply has been handled.
        www.Dispose();
    }
}
