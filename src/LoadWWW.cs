/*
 * Checks the app version at startup. After a fixed three-second wait, it fetches version info and
 * sends an UpdateCode to the UI as VerfyVersion. UpdateCode carries either the update text and the
 * Android download URL, or an empty text and "0" when no update is needed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 加载模块
/// </summary>
public class LoadWWW : WWWBase
{
    //安卓版本
    string version = "1.5";

    //苹果版本
    string IOS_version = "1.5";

    IEnumerator Start()
    {
        // Start written as an IEnumerator is run by Unity as a coroutine, so the wait below does
        // not block the frame.
        yield return StartCoroutine(LoadAsset());
    }
    /// <summary>
    /// 加载场景
    /// </summary>
    IEnumerator LoadAsset()
    {
        // Every launch waits three seconds before the version request is sent.
        yield return new WaitForSeconds(3f);

        WWW www = new WWW("https://game-api.example/api.php/base/get_app_version.html");
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData jsonData = JsonMapper.ToObject(reader);
            if (jsonData["status"].ToString().Equals("1"))
            {
                UpdateCode updateCode = new UpdateCode();
                string androidVersion = jsonData["result"]["app_android_version"].ToString();
                string iOSVersion = jsonData["result"]["app_ios_version"].ToString();
                // This is an exact string comparison with version, so "1.50" counts as different
                // from "1.5" and offers an update.
                if (!androidVersion.Equals(version))
                {
                    updateCode.UpdateStr = jsonData["result"]["content"].ToString();
                    updateCode.UpdateUrl = jsonData["result"]["download_android_url"].ToString();
                }
                else
                {
                    updateCode.UpdateStr = string.Empty;
                    // "0" as the URL, together with an empty text, is what the UI receives when
                    // the versions match.
                    updateCode.UpdateUrl = "0";
                }
                Dispatch(AreaCode.UI, UIEvent.VerfyVersion, updateCode);
            }
        }
    }
}
