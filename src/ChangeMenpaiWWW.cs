/*
 * Drives the menpai selection page. Each time the object is enabled, it fetches the user profile,
 * tells the UI the player's gender, and goes straight to HomePanel when menpai_id is not "0". It
 * also handles two UI requests: posting a menpai id to select one, and posting a menpai name to
 * look up its goods and hand the UI a shop URL. Every request posts the stored LocalToken, and a
 * network error is only logged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// 更改门派的网路请求
/// </summary>
public class ChangeMenpaiWWW : WWWBase {

    public ChangeMenpaiWWW() { }

    private void Awake() {
        Bind(new int[] { WWWEvent.ShopRumenMiji, WWWEvent.CreateMenpai });
    }
    

    /// <summary>
    /// Runs on every enable, not just once, so reopening the panel checks the profile again and can
    /// move on to HomePanel at once.
    /// </summary>
    private void OnEnable() {
        StartCoroutine(GetUserInfo());
    }

    public override void Execute(int eventCode, object message) {
        switch (eventCode) {
            case WWWEvent.ShopRumenMiji:
                StartCoroutine(SendMenpaiName(message.ToString()));
                break;
            case WWWEvent.CreateMenpai:
                // The message must be a numeric id string; int.Parse throws otherwise, before any
                // request is made.
                StartCoroutine(CreateMenpai(int.Parse(message.ToString())));
                break;
            default:
                break;
        }
    }

    private IEnumerator CreateMenpai(int id) {
        print(id);
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("menpai_id", id);
        wwwForm.AddField("token", PlayerPrefs.GetString("LocalToken"));

        WWW www = new WWW("https://t.game.example/api.php/Wes/select_menpai.html", wwwForm);
        yield return www;
        print(www.text);
        // Only an accepted selection (status "1") opens HomePanel; a refusal shows the server's msg.
        if (www.error != null) {
            Debug.Log(www.error);
        }
        else {
            JsonReader reader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(reader);
            if (data["status"].ToString().Equals("1")) {
                UIManager.Instance.PushPanel(UIPanelType.HomePanel);
            }
            else {
                Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, data["msg"].ToString());
            }
        }


    }

    private IEnumerator GetUserInfo() {
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("token", PlayerPrefs.GetString("LocalToken"));

        WWW www = new WWW(UrlPath.UserInfo_Url, wwwForm);
        yield return www;

        if (www.error != null) {

            Debug.LogError("选择门派页" + www.error);
        }
        else {
            JsonReader reader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(reader);
            if (data["status"].ToString().Equals("1")) {
                // Any sex value other than "man" dispatches false.
                if (data["result"]["sex"].ToString().Equals("man")) {
                    Dispatch(AreaCode.UI, UIEvent.IsGender, true);
                }
                else {
                    Dispatch(AreaCode.UI, UIEvent.IsGender, false);
                }
                // Only a menpai_id of "0" keeps the player on this page; any other value pushes
                // HomePanel.
                if (!data["result"]["menpai_id"].ToString().Equals("0")) {
                    UIManager.Instance.PushPanel(UIPanelType.HomePanel);

                }

            }


        }


    }

    /// <summary>
	/// 设置门派名字
	/// </summary>
	private IEnumerator SendMenpaiName(string menpai) {

        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        wwwForm.AddField("menpai", menpai);
        wwwForm.AddField("unique_id", "me");
        WWW www = new WWW("https://m.game.example/index.php/api/Tianxiadao/get_game_menpai_init_goods.html", wwwForm);
        yield return www;

        if (www.error != null) {

            Debug.LogError("选择门派页" +  www.error);
        }
        else {
            JsonReader reader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(reader);
            if (data["status"].ToString().Equals("1")) {
                // A goods_list of "0" dispatches nothing. Otherwise goods_id is read from it and
                // joined with site_url, the token and LocalId into a path-style URL with id, token
                // and user_id segments, which OpenShop receives. PlayerPrefs.GetInt gives 0 when
                // LocalId was never stored.
                if (!data["result"]["goods_list"].ToString().Equals("0")) {
                    string goodId = data["result"]["goods_list"]["goods_id"].ToString();
                    string siteURL = data["result"]["site_url"].ToString();
                    string goodURL = siteURL + "/index.php/Mobile/Goods/goodsInfo/app/u3d/platform/6/id/" + goodId + "/token/" + PlayerPrefs.GetString("LocalToken") + "/user_id/" + PlayerPrefs.GetInt("LocalId");
                    Dispatch(AreaCode.UI, UIEvent.OpenShop, goodURL);

                  
                }

            }


        }
    }

}
