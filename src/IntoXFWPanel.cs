/*
 * Controls entry to a web page opened in an Android web view. On entry, a user whose IsSync is
 * nonzero goes straight to the page. Otherwise a confirm box appears, and its sure button asks
 * IntoXFWWWW whether the account exists. If it does, the page opens; if not, a set-password box
 * appears, and a successful SetBool result opens the page. Each route ends in an IntoXFW event
 * that this panel binds and handles itself by calling loadweb with xfwUrl and the header text.
 */
using UnityEngine;
using UnityEngine.UI;

public class IntoXFWPanel : UIBase
{
    RectTransform upBg;
    RectTransform confirmBg;
    RectTransform inputPassBg;
    Button closeBtn;
    Button setPassSureBtn;
    Button setPassCloseBtn;
    Button confirmCloseBtn;
    Button confirmCloseBtn2;
    Button confirmSureBtn;
    Text inputPassText;
    Text reinputPassText;
    Text upBgText;
    /// <summary>
    /// This is a fixed web address with the saved token appended. It is rebuilt on every entry, so
    /// it picks up a token that changed after Start.
    /// </summary>
    string xfwUrl;

    void Awake()
    {
        // SetBoolInput carries the account-existence result, SetBool carries the set-password
        // result, and IntoXFW opens the page. The first two must be boxed ints, or the casts
        // throw.
        Bind(PanelEvent.SetBoolInput, PanelEvent.SetBool, UIEvent.IntoXFW);
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        confirmBg = transform.Find("Confirmkuang").GetComponent<RectTransform>();
        inputPassBg = transform.Find("Bg/InputPasswordBg").GetComponent<RectTransform>();
        closeBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        setPassSureBtn = transform.Find("Bg/InputPasswordBg/SureBtn").GetComponent<Button>();
        setPassCloseBtn = transform.Find("Bg/InputPasswordBg/CloseBtn").GetComponent<Button>();
        confirmCloseBtn = transform.Find("Confirmkuang/CloseBtn").GetComponent<Button>();
        confirmCloseBtn2 = transform.Find("Confirmkuang/CloseBtn2").GetComponent<Button>();
        confirmSureBtn = transform.Find("Confirmkuang/SureBtn").GetComponent<Button>();
        inputPassText = transform.Find("Bg/InputPasswordBg/InputPass/Text").GetComponent<Text>();
        reinputPassText = transform.Find("Bg/InputPasswordBg/ReInputPass/Text").GetComponent<Text>();
        upBgText = transform.Find("UpBg/Text").GetComponent<Text>();
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case PanelEvent.SetBoolInput:
                {
                    // A value of 1 means the account exists: both boxes close and the page opens.
                    // Any other value swaps the confirm box for the password box.
                    if ((int)message == 1)
                    {
                        GameTool.Panel_AnimScale(confirmBg, false);
                        GameTool.Panel_AnimScale(inputPassBg, false);
                        Dispatch(AreaCode.UI, UIEvent.IntoXFW, xfwUrl);
                    }
                    else
                    {
                        GameTool.Panel_AnimScale(confirmBg, false);
                        GameTool.Panel_AnimScale(inputPassBg, true);
                    }
                    break;
                }
            case PanelEvent.SetBool:
                {
                    // Only 1 acts. On failure both boxes stay as they are, and IntoXFWWWW's prompt
                    // shows the server message.
                    if ((int)message == 1)
                    {
                        GameTool.Panel_AnimScale(inputPassBg, false);
                        GameTool.Panel_AnimScale(confirmBg, false);
                        Dispatch(AreaCode.UI, UIEvent.IntoXFW, xfwUrl);
                    }

                    break;
                }
            case UIEvent.IntoXFW:
                {
                    // The web view's title is the header's current text.
                    loadweb(message.ToString(),upBgText.text); ;
                 break;
                }

            default:
                break;
        }
    }

    void Start()
    {
        // Listeners are added in Start, after Awake has found every button. The four close buttons
        // share one handler, which animates closeBtn and pops this panel.
        closeBtn.onClick.AddListener(click_CloseBtn);
        setPassSureBtn.onClick.AddListener(click_SetPassSureBtn);
        setPassCloseBtn.onClick.AddListener(click_CloseBtn);
        confirmCloseBtn.onClick.AddListener(click_CloseBtn);
        confirmCloseBtn2.onClick.AddListener(click_CloseBtn);
        confirmSureBtn.onClick.AddListener(click_ConfirmSureBtn);
        xfwUrl = "https://wallet.partnerwallet.example/?token=" + PlayerPrefs.GetString(PlayerLoaclInfoConst.LocalToken);
    }

    void click_CloseBtn()
    {
        ClickAnim(closeBtn);
        UIManager.Instance.PopPanel();
    }

    void click_ConfirmSureBtn()
    {
        // IntoXFWWWW ignores this message and reads the same userinfo.Mobile field itself.
        Dispatch(AreaCode.WWW, WWWEvent.UserIsExist, PlayerInfoStatus.userinfo.Mobile);
    }

    void click_SetPassSureBtn()
    {
        // The match is checked before the length, so "abc" entered twice gets the length prompt,
        // while "abc" and "abd" get the mismatch prompt.
        if (!reinputPassText.text.Equals(inputPassText.text))
        {
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "两次密码输入不一致");
            return;
        }
        if (inputPassText.text.Length < 6)
        {
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "密码至少六位");
            return;
        }
        // Only two identical entries of six or more characters reach the server.
        Dispatch(AreaCode.WWW, WWWEvent.SetPassWord, reinputPassText.text);
    }

    #region 界面出场动画
    public override void OnEnter()
    {
        playForward();
    }

    public override void OnPause()
    {
        playBack();
    }

    public override void OnResume()
    {
        playForward();
    }

    public override void OnExit()
    {
        playBack();
    }
    void playForward()
    {
        xfwUrl = "https://wallet.partnerwallet.example/?token=" + PlayerPrefs.GetString(PlayerLoaclInfoConst.LocalToken);
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
        // IntoXFWWWW sets IsSync to 1 after a password is set successfully, so later entries skip
        // both boxes.
        if (PlayerInfoStatus.userinfo.IsSync.Equals(0))
        {
            GameTool.Panel_AnimScale(inputPassBg, false);
            GameTool.Panel_AnimScale(confirmBg, true);
        }
        else
        {
            GameTool.Panel_AnimScale(inputPassBg, false);
            GameTool.Panel_AnimScale(confirmBg, false);
            Dispatch(AreaCode.UI, UIEvent.IntoXFW, xfwUrl);
        }
    }
    void playBack()
    {
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
        // Both boxes are scaled away on leaving, so a return always starts from playForward's
        // choice.
        GameTool.Panel_AnimScale(inputPassBg, false);
        GameTool.Panel_AnimScale(confirmBg, false);
    }
    #endregion

    private void loadweb(string url, string text)
    {
        // Reaches the running Unity activity through JNI and calls its StartWebView method with
        // the address and title. The call needs that Java method to exist on the current activity.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("StartWebView", url, text);//text是界面标题文字
    }
}
