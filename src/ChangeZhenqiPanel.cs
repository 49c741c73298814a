/*
 * Drives a screen for exchanging zhenqi to a wallet, with three sections: a confirm box, a
 * password form and an exchange form. playForward and Execute keep at most one of them scaled in.
 * On opening, IsSync equal to 0 shows the confirm box and any other value shows the exchange form.
 * The confirm button asks ChangeZhenqiWWW, through USER_IS_EXIST, whether the user exists, and its
 * CHANGE_ZHENQI_SHOW answer opens the exchange form or the password form. Both forms send their
 * input on the WWW area and wait for the SET_INPUT_PASSWORD and CHANGE_ZHENQI replies.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class ChangeZhenqiPanel : UIBase
{
    private RectTransform upBg;      //上面背景位置
    private RectTransform confirmBg;
    private RectTransform duihuanBg;
    private RectTransform inputPassBg;
    private Button closeBtn;        //关闭按钮
    private Button setPassSureBtn;
    private Button setPassCloseBtn;
    private Button confirmCloseBtn;
    private Button confirmCloseBtn2;
    private Button confirmSureBtn;
    private Button duihuanCloseBtn;
    private Button duihuanSureBtn;
    private Text inputPassText;
    private Text reinputPassText;
    private Text ownedZhenqiText;
    private Text inputZhenqiText;
    private Text inputWallet;   //钱包地址
    /// <summary>
    /// Not found in Awake, so it has to be assigned before Update first runs; it mirrors the wallet
    /// field.
    /// </summary>
    public Text textview;


    private void Awake()
    {
        // Subscribes to the three replies Execute handles; the ids must match the ones
        // ChangeZhenqiWWW dispatches.
        Bind(UIEvent.CHANGE_ZHENQI_SHOW, UIEvent.SET_INPUT_PASSWORD, UIEvent.CHANGE_ZHENQI);
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        confirmBg = transform.Find("Confirmkuang").GetComponent<RectTransform>();
        // The exchange and password forms sit under Bg, while the header and the confirm box are
        // direct children; each path must match the panel's hierarchy.
        duihuanBg = transform.Find("Bg/ChangeXFBg").GetComponent<RectTransform>();
        inputPassBg = transform.Find("Bg/InputPasswordBg").GetComponent<RectTransform>();
        closeBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        setPassSureBtn = transform.Find("Bg/InputPasswordBg/SureBtn").GetComponent<Button>();
        setPassCloseBtn = transform.Find("Bg/InputPasswordBg/CloseBtn").GetComponent<Button>();
        confirmCloseBtn = transform.Find("Confirmkuang/CloseBtn").GetComponent<Button>();
        confirmCloseBtn2 = transform.Find("Confirmkuang/CloseBtn2").GetComponent<Button>();
        confirmSureBtn = transform.Find("Confirmkuang/SureBtn").GetComponent<Button>();
        duihuanCloseBtn = transform.Find("Bg/ChangeXFBg/CloseBtn").GetComponent<Button>();
        duihuanSureBtn = transform.Find("Bg/ChangeXFBg/SureBtn").GetComponent<Button>();
        ownedZhenqiText = transform.Find("Bg/ChangeXFBg/Image/Text").GetComponent<Text>();
        // These are the Text children of InputFields, so reading them gives the typed text;
        // OnEnable resets the parent InputField rather than the Text.
        inputZhenqiText = transform.Find("Bg/ChangeXFBg/NumInput/Text").GetComponent<Text>();
        inputWallet = transform.Find("Bg/ChangeXFBg/AddressInput/Text").GetComponent<Text>();
        inputPassText = transform.Find("Bg/InputPasswordBg/InputPass/Text").GetComponent<Text>();
        reinputPassText = transform.Find("Bg/InputPasswordBg/ReInputPass/Text").GetComponent<Text>();
    }
    private void Update()
    {
        // Copies the wallet field into textview every frame, so textview follows any change to the
        // field without an event.
        textview.text = inputWallet.text;
    }
    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.CHANGE_ZHENQI_SHOW:
                // 1 from UserIsExist means the user exists and opens the exchange form; 0, or any
                // other number, opens the password form so that a password is set first.
                if ((int)message == 1)
                {
                    GameTool.Panel_AnimScale(confirmBg, false);
                    GameTool.Panel_AnimScale(duihuanBg, true);
                    GameTool.Panel_AnimScale(inputPassBg, false);
                }
                else
                {
                    GameTool.Panel_AnimScale(confirmBg, false);
                    GameTool.Panel_AnimScale(duihuanBg, false);
                    GameTool.Panel_AnimScale(inputPassBg, true);
                }
                break;
            case UIEvent.SET_INPUT_PASSWORD:
                // Only 1 switches to the exchange form; on 0 the password form stays open for
                // another try, and the server message arrives as a separate prompt.
                if ((int)message == 1)
                {
                    GameTool.Panel_AnimScale(inputPassBg, false);
                    GameTool.Panel_AnimScale(confirmBg, false);
                    GameTool.Panel_AnimScale(duihuanBg, true);
                }
                break;
            case UIEvent.CHANGE_ZHENQI:
                // Only success closes the panel. After a failure the sure button works again.
                if ((int)message == 1)
                {
                    UIManager.Instance.PopPanel();
                }
                else
                {
                    duihuanSureBtn.enabled = true;
                }
                break;
            default:
                break;
        }
    }

    private void Start()
    {
        closeBtn.onClick.AddListener(click_CloseBtn);
        setPassSureBtn.onClick.AddListener(click_SetPassSureBtn);
        setPassCloseBtn.onClick.AddListener(click_CloseBtn);
        confirmCloseBtn.onClick.AddListener(click_CloseBtn);
        confirmCloseBtn2.onClick.AddListener(click_CloseBtn);
        confirmSureBtn.onClick.AddListener(click_ConfirmSureBtn);
        duihuanCloseBtn.onClick.AddListener(click_CloseBtn);
        duihuanSureBtn.onClick.AddListener(click_duihuanSureBtn);
        duihuanSureBtn.enabled = true;
    }

    private void OnEnable()
    {
        // Every opening re-enables the sure button, shows the current ZhenqiValue as the owned
        // amount, resets the amount to "0" and clears the wallet, so nothing from an earlier
        // exchange carries over.
        duihuanSureBtn.enabled = true;
        ownedZhenqiText.text = PlayerInfoStatus.userinfo.ZhenqiValue;
        inputZhenqiText.transform.parent.GetComponent<InputField>().text = "0";
        inputWallet.transform.parent.GetComponent<InputField>().text = "";
        textview.text = "";
    }

    private void click_CloseBtn()
    {
        ClickAnim(closeBtn);
        UIManager.Instance.PopPanel();
    }

    private void click_ConfirmSureBtn()
    {
        // ChangeZhenqiWWW ignores this message and reads Mobile from PlayerInfoStatus itself.
        Dispatch(AreaCode.WWW, DataEvent.USER_IS_EXIST, PlayerInfoStatus.userinfo.Mobile);
    }
    private void click_SetPassSureBtn()
    {
        // The match is checked before the length, so mismatched inputs get the mismatch prompt
        // even when both are short; once this passes, the repeated copy sent below equals the
        // first.
        if (!reinputPassText.text.Equals(inputPassText.text))
        {
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "两次密码输入不一致");
            return;
        }
        // Fewer than 6 characters is rejected, for example 5; exactly 6 is accepted.
        if (inputPassText.text.Length < 6)
        {
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "密码至少六位");
            return;
        }
        Dispatch(AreaCode.WWW, DataEvent.SET_INPUT_PASSWORD, reinputPassText.text);
    }
    private void click_duihuanSureBtn()
    {
        // An empty amount, "0" or a negative one is rejected.
        if (string.IsNullOrEmpty(inputZhenqiText.text) || int.Parse(inputZhenqiText.text) <= 0)
        {
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "兑换数量不能为空");
            return;
        }
        // The whole-number amount is compared with the owned value parsed as a float, so with
        // 120.5 owned, 121 is rejected and 120 is accepted.
        if (int.Parse(inputZhenqiText.text) > float.Parse(ownedZhenqiText.text))
        {
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "兑换数量不能大于已拥有的真气值");
            return;
        }
        else
        {
            // Disabling the button stops repeat sends until CHANGE_ZHENQI reports a failure or the
            // panel is enabled again.
            duihuanSureBtn.enabled = false;
            // Sent as "amount-wallet", for example "50-abc". ChangeZhenqiWWW splits at the first
            // '-', so the format must stay in step with that split.
            Dispatch(AreaCode.WWW, WWWEvent.ChangeZhenqi, inputZhenqiText.text + "-" + inputWallet.text);
        }
    }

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
        //展示
        playForward();
    }

    public override void OnExit()
    {
        playBack();
    }

    private void playForward()
    {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
        // SetPassWord sets IsSync to 1 after a password is saved, so later openings skip the
        // confirm box and go straight to the exchange form.
        if (PlayerInfoStatus.userinfo.IsSync.Equals(0))
        {
            GameTool.Panel_AnimScale(inputPassBg, false);
            GameTool.Panel_AnimScale(confirmBg, true);
            GameTool.Panel_AnimScale(duihuanBg, false);
        }
        else
        {
            GameTool.Panel_AnimScale(inputPassBg, false);
            GameTool.Panel_AnimScale(confirmBg, false);
            GameTool.Panel_AnimScale(duihuanBg, true);
        }
    }

    private void playBack()
    {
        // The method named active is called after Duration, which leaves time for the header to
        // slide up to y 110 and all three sections to scale out.
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
        GameTool.Panel_AnimScale(inputPassBg, false);
        GameTool.Panel_AnimScale(confirmBg, false);
        GameTool.Panel_AnimScale(duihuanBg, false);
    }
}
