/*
 * Loads profile data for the introduction screen and handles logout. OnEnable starts three
 * requests side by side, so their replies can arrive in any order. One asks for the token balance
 * and looks only at transport errors. The other two call the same user-info endpoint and fill
 * different UserInfo fields, one for InTroduceInfo and one for MyPropertyInfo. Logout arrives as
 * ExitLogin through Execute.
 */
using UnityEngine;
using LitJson;
using System.Collections;
using System.Globalization;

/// <summary>
/// 简介界面数据模块
/// </summary>
public class IntroduceWWW : WWWBase
{
    void Awake()
    {
        Bind(WWWEvent.ExitLogin, EventDefine.AboutUs);
    }

    void OnEnable()
    {
        // None of the three is yielded on, so each runs on its own; a failure in one does not stop
        // the others.
        StartCoroutine(LoadWesAndMwes());
        StartCoroutine(getUserDatas());
        StartCoroutine(GetUserData());
    }

    //用户数据
    IEnumerator GetUserData()
    {
        WWWForm wWWForm = new WWWForm();
        wWWForm.AddField("token", PlayerPrefs.GetString("LocalToken")); ;
        WWW www = new WWW("https://game-api.example/api.php/index/get_user_info.html", wWWForm);
        yield return www;

        if (www.error != null)
        {
            Debug.LogError("练功房：" + www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData jsonData = JsonMapper.ToObject(reader);
            UserInfo userInfo = new UserInfo();

            if (jsonData["status"].ToString().Equals("1"))
            {
                // Only name, level name, level, menpai and sex are filled; the property view gets
                // its fields from getUserDatas.
                userInfo.Name = jsonData["result"]["nickname"].ToString();
                userInfo.LevelStr = jsonData["result"]["level_name"].ToString();
                userInfo.Level = jsonData["result"]["level"].ToString();
                userInfo.Menpai = jsonData["result"]["menpai"].ToString();
                userInfo.Gender = jsonData["result"]["sex"].ToString();

            }
            // InTroduceInfo is dispatched for any reply without a transport error, with an empty
            // UserInfo when status is not "1".
            Dispatch(AreaCode.UI, UIEvent.InTroduceInfo, userInfo);
        }
    }
    //用户数据
    IEnumerator getUserDatas()
    {
        WWWForm wWWForm = new WWWForm();
        wWWForm.AddField("token", PlayerPrefs.GetString("LocalToken"));; ;
        WWW www = new WWW("https://game-api.example/api.php/index/get_user_info.html", wWWForm);
        yield return www;

        if (www.error != null)
        {
            Debug.LogError("练功房：" + www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData jsonData = JsonMapper.ToObject(reader);
            UserInfo userInfo = new UserInfo();

            if (jsonData["status"].ToString().Equals("1"))
            {
                userInfo.Name = jsonData["result"]["nickname"].ToString();
                userInfo.ZhenqiValue = jsonData["result"]["zhenqi"].ToString();
                userInfo.MakiValue = jsonData["result"]["game_neili"].ToString();
                userInfo.QubiValue = jsonData["result"]["game_qb"].ToString();
                userInfo.Gender = jsonData["result"]["sex"].ToString();
                userInfo.LevelStr = jsonData["result"]["level_name"].ToString();
                // The invariant culture keeps decimal points readable under any device locale.
                userInfo.Suogameneili = float.Parse(jsonData["result"]["suo_game_neili"].ToString(), CultureInfo.InvariantCulture);
                userInfo.Suozhenqi = float.Parse(jsonData["result"]["suozhenqi"].ToString(), CultureInfo.InvariantCulture);
                userInfo.Gameneili = float.Parse(jsonData["result"]["game_neili"].ToString(), CultureInfo.InvariantCulture);
                userInfo.Zhenqi = float.Parse(jsonData["result"]["zhenqi"].ToString(), CultureInfo.InvariantCulture);
                userInfo.Wes = jsonData["result"]["wes"].ToString();
                userInfo.Mwes = jsonData["result"]["mwes"].ToString();
                userInfo.AuctionGoodsCount = jsonData["result"]["successBidCount"].ToString();
                userInfo.Image = jsonData["result"]["game_qb"].ToString();
                userInfo.JiedianName = jsonData["result"]["username"].ToString();

                // Only Name is copied into the shared object that HomeWWW.GetUserData stored; its
                // other fields keep the values from the home request.
                PlayerInfoStatus.userinfo.Name = userInfo.Name;

                Dispatch(AreaCode.UI, UIEvent.MyPropertyInfo, userInfo);
            }
        }
    }
    //获取wes和mwes
    IEnumerator LoadWesAndMwes()
    {
        WWWForm wWWForm = new WWWForm();
        wWWForm.AddField("token", PlayerPrefs.GetString("LocalToken"));
        // Asks for the "wes" balance. Only transport errors are looked at, and the reply body is
        // not read.
        wWWForm.AddField("type", "wes") ;
        WWW www = new WWW("https://game-api.example/api.php/wes/getTokenBalance.html" ,wWWForm);
        yield return www;

        if (www.error != null)
        {
            Debug.Log(www.error);
        }
    }
    //退出登陆
    IEnumerator exitLogin()
    {
        WWWForm wWWForm = new WWWForm();
        // The form reads the token before the DeleteKey calls below, so the server still receives
        // it.
        wWWForm.AddField("token", PlayerPrefs.GetString("LocalToken")); ;
        WWW www = new WWW("https://game-api.example/api.php/base/logout.html", wWWForm);
        yield return www;

        if (www.error != null)
        {
            Debug.LogError("练功房：" + www.error);
        }

        // The login panel is pushed and the stored keys are removed even when the logout request
        // failed, so the local logout always happens.
        UIManager.Instance.PushPanel(UIPanelType.LoginPanel);

        // Only the token and id are removed; the "Gender" key that LoginWWW saves stays.
        PlayerPrefs.DeleteKey("LocalToken");
        PlayerPrefs.DeleteKey("LocalId");

    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.ExitLogin:
                // Only ExitLogin does anything here; every other code reaches the empty default.
                StartCoroutine(exitLogin());
                break;

            default:
                break;
        }
    }
}
