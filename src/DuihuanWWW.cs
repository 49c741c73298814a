/*
 * Handles the voucher exchange server calls and tells the UI which view to show. OpenDuihuan
 * checks whether the account is bound. An unbound account gets a ShowBindInfo with State 0. A
 * bound one goes on to GetDuihuanInfo, which sends the ID and balance as ShowDuihuanInfo. A
 * successful bind or exchange also ends in GetDuihuanInfo, so the new balance is shown. A failed
 * balance reply sends the UI back to the bind form with the ID locked and Rebind set to 1.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class DuihuanWWW : WWWBase
{
    void OnEnable()
    {
        // Every activation checks the binding status right away, without waiting for the
        // GetDuihuanInfo event.
        StartCoroutine(OpenDuihuan());
    }

    private void Awake()
    {
        Bind(WWWEvent.SetBindInfo, WWWEvent.GetDuihuanInfo, WWWEvent.ConfirmDuihuan);
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.SetBindInfo:
                StartCoroutine(SetBindInfo((DuihuamqianModel)message));
                break;
            case WWWEvent.ConfirmDuihuan:
                StartCoroutine(ConfirmDuihuan((int)message));
                break;
            case WWWEvent.GetDuihuanInfo:
                // Checks the binding first, as on enable; a bound account then gets its balance.
                StartCoroutine(OpenDuihuan());
                break;
        }
    }
    /// <summary>
    /// 尝试获取兑换信息
    /// </summary>
    IEnumerator OpenDuihuan()
    {
        WWWForm wwwData = new WWWForm();
        wwwData.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW("https://game-api.example/api.php/index/get_user_info.html", wwwData);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("获取绑定信息：" + www.error);
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "获取绑定信息失败！" + www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData jd = JsonMapper.ToObject(reader);
            // Comparing the text form accepts status sent either as the number 1 or as the string
            // "1".
            if ((jd["status"]).ToString().Equals("1"))
            {
                string str;
                // A null code and an empty code both count as not bound.
                if ((jd["result"]["prom_user_code"]) == null)
                {
                    str = string.Empty;
                }
                else
                {
                    str = (jd["result"]["prom_user_code"]).ToString();
                }
                if (str.Equals(string.Empty))
                {
                    DuihuamqianModel model1 = new DuihuamqianModel();
                    model1.State = 0;
                    Dispatch(AreaCode.UI, UIEvent.ShowBindInfo, model1);
                }
                else
                {
                    StartCoroutine(GetDuihuanInfo());
                }
            }
            else
            {
                Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, (jd["msg"]).ToString());
            }
        }
    }
    /// <summary>
    /// 设置绑定信息
    /// </summary>
    IEnumerator SetBindInfo(DuihuamqianModel model)
    {
        WWWForm wwwData = new WWWForm();
        wwwData.AddField("token", PlayerPrefs.GetString("LocalToken"));
        wwwData.AddField("code", model.ID);
        wwwData.AddField("pay_password", model.Password);
        // Rebind is 1 only when the UI kept it from a failed balance reply; a State 0 message
        // leaves it at the int default of 0.
        wwwData.AddField("rebind", model.Rebind);
        WWW www = new WWW("https://game-api.example/api/prom/bind_users.html", wwwData);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("绑定信息：" + www.error);
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "绑定信息失败！" + www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData jd = JsonMapper.ToObject(reader);
            if ((jd["status"]).ToString().Equals("1"))
            {
                StartCoroutine(GetDuihuanInfo());
            }
            else
            {
                Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, (jd["msg"]).ToString());
            }
        }
    }

    /// <summary>
    /// 获取兑换信息
    /// </summary>
    IEnumerator GetDuihuanInfo()
    {
        WWWForm wwwData = new WWWForm();
        wwwData.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW("https://game-api.example/api/prom/get_balace.html", wwwData);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("获取兑换信息：" + www.error);
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "获取兑换信息失败！" + www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData jd = JsonMapper.ToObject(reader);
            if ((jd["status"]).ToString().Equals("1"))
            {
                DuihuamqianModel model = new DuihuamqianModel();
                model.ID = (jd["result"]["prom_user_code"]).ToString();
                model.Duihuanquan = (jd["result"]["balance"]).ToString();
                Dispatch(AreaCode.UI, UIEvent.ShowDuihuanInfo, model);
            }
            else
            {
                // Any status other than 1 is shown as a wrong password, whatever msg says; the
                // reply must still carry result.prom_user_code, which is read below.
                Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "密码错误，请更新绑定的密码！");
                DuihuamqianModel model = new DuihuamqianModel();
                model.State = 1;
                model.ID = (jd["result"]["prom_user_code"]).ToString();
                model.Rebind = 1;
                Dispatch(AreaCode.UI, UIEvent.ShowBindInfo, model);
            }
        }
    }

    /// <summary>
    /// 确认兑换内力券
    /// </summary>
    IEnumerator ConfirmDuihuan(int count)
    {
        WWWForm wwwData = new WWWForm();
        wwwData.AddField("token", PlayerPrefs.GetString("LocalToken"));
        // The UI has already checked count against the balance it last received.
        wwwData.AddField("balance", count);
        WWW www = new WWW("https://game-api.example/api/prom/duihuan.html", wwwData);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("兑换：" + www.error);
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "兑换失败！" + www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData jd = JsonMapper.ToObject(reader);
            if ((jd["status"]).ToString().Equals("1"))
            {
                // Refreshes the balance so the UI shows what is left after the exchange.
                StartCoroutine(GetDuihuanInfo());
            }
            else
            {
                Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, (jd["msg"]).ToString());
            }
        }
    }
}
