/*
 * Runs a three-step exchange of neili to a wallet, with three boxes scaled in and out by
 * GameTool.Panel_AnimScale so that one shows at a time. When userinfo.IsSync is 0 the panel opens
 * on the confirm box, whose sure button asks ChangeXFWWW whether the mobile number exists. The
 * UserIsExist2 reply opens the exchange box for 1 and the password box otherwise. A matching
 * password of six or more characters is sent as SetPassWord2, and a SetPassword2 reply of 1 moves
 * on to the exchange box. The exchange box checks the amount and sends it with the wallet;
 * ChangeXFW then pops the panel or re-enables the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeXFPanel : UIBase
{
    RectTransform upBg;

    RectTransform confirmBg;
    RectTransform duihuanBg;
    RectTransform inputPassBg;

    Button closeBtn;

    //设置密码
    Button setPassSureBtn;
    Button setPassCloseBtn;
    //确认账户
    Button confirmCloseBtn;
    Button confirmCloseBtn2;
    Button confirmSureBtn;
    //兑换内力
    Button duihuanCloseBtn;
    Button duihuanSureBtn;

    Text inputPassText;
    Text reinputPassText;

    Text ownedNeiliText;
    Text inputNeiliText;
    Text inputWallet;
    /// <summary>
    /// Public, so it is assigned in the Inspector instead of found in Awake; Update copies the
    /// wallet input into it every frame.
    /// </summary>
    public Text textview;
    void Awake()
    {
        Bind(UIEvent.UserIsExist2, UIEvent.SetPassword2, UIEvent.ChangeXFW);
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();

        confirmBg = transform.Find("Confirmkuang").GetComponent<RectTransform>();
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

        ownedNeiliText = transform.Find("Bg/ChangeXFBg/Image/Text").GetComponent<Text>();
        // These are the child Text objects of InputFields; OnEnable resets the fields by reaching
        // each one's parent InputField.
        inputNeiliText = transform.Find("Bg/ChangeXFBg/NumInput/Text").GetComponent<Text>();
        inputWallet = transform.Find("Bg/ChangeXFBg/AddressInput/Text").GetComponent<Text>();

        inputPassText = transform.Find("Bg/InputPasswordBg/InputPass/Text").GetComponent<Text>();
        reinputPassText = transform.Find("Bg/InputPasswordBg/ReInputPass/Text").GetComponent<Text>();
    }
    void Update()
    {
        textview.text = inputWallet.text;
    }
    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.UserIsExist2:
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
            case UIEvent.SetPassword2:
                // A failed password set sends 0, which has no branch, so the password box stays up
                // while ChangeXFWWW toasts the server's msg.
                if ((int)message == 1)
                {
                    GameTool.Panel_AnimScale(inputPassBg, false);
                    GameTool.Panel_AnimScale(confirmBg, false);
                    GameTool.Panel_AnimScale(duihuanBg, true);
                }
                break;
            case UIEvent.ChangeXFW:
                // The panel closes only on success; on 0 it stays open and the sure button works again.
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
    void Start()
    {
        //添加监听
        closeBtn.onClick.AddListener(click_CloseBtn);

        setPassSureBtn.onClick.AddListener(click_SetPassSureBtn);
        setPassCloseBtn.onClick.AddListener(click_CloseBtn);

        confirmCloseBtn.onClick.AddListener(click_CloseBtn);
        confirmCloseBtn2.onClick.AddListener(click_CloseBtn);
        confirmSureBtn.onClick.AddListener(click_ConfirmSureBtn);

        duihuanCloseBtn.onClick.AddListener(click_CloseBtn);
        duihuanSureBtn.onClick.AddListener(click_duihuanSureBtn);
        // Start runs after the first OnEnable, so this repeats the enabling that OnEnable has
        // already done.
        duihuanSureBtn.enabled = true;
    }
    void OnEnable()
    {
        duihuanSureBtn.enabled = true;
        ownedNeiliText.text = PlayerInfoStatus.userinfo.MakiValue;
        // The amount resets to "0", which the exchange check rejects, so an untouched field is
        // never sent.
        inputNeiliText.transform.parent.GetComponent<InputField>().text = "0";
        inputWallet.transform.parent.GetComponent<InputField>().text = string.Empty;
        textview.text = string.Empty;
    }
    void click_CloseBtn()
    {
        ClickAnim(closeBtn);

        UIManager.Instance.PopPanel();
    }
    void click_ConfirmSureBtn()
    {
        // The reply comes back as UserIsExist2, which picks the next box.
        Dispatch(AreaCode.WWW, WWWEvent.UserIsExist2, PlayerInfoStatus.userinfo.Mobile);
    }
    void click_SetPassSureBtn()
    {
        // Both fields' texts must match before the length check, so sending reinputPassText sends
        // the same text that was checked.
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
        Dispatch(AreaCode.WWW, WWWEvent.SetPassWord2, reinputPassText.text);
    }
    void click_duihuanSureBtn()
    {
        // Empty, the default "0" and a negative amount are rejected.
        if (string.IsNullOrEmpty(inputNeiliText.text) || int.Parse(inputNeiliText.text) <= 0)
        {
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "兑换数量不能为空");
            return;
        }
        // The amount is parsed as an int and the owned value as a float; with 10.5 owned, 10
        // passes and 11 is refused. Text that is not an integer, such as "1.5", makes int.Parse
        // throw before any prompt appears.
        if (int.Parse(inputNeiliText.text) > float.Parse(ownedNeiliText.text))
        {
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "兑换数量不能大于已拥有的内力值");
            return;
        }
        // Disabled before sending so another tap cannot send a duplicate exchange; a failed
        // exchange or OnEnable turns it back on.
        duihuanSureBtn.enabled = false;
        // Sent as "<amount>-<wallet>"; ChangeXFWWW splits at the first '-' and reads parts 0 and 1.
        Dispatch(AreaCode.WWW, WWWEvent.ChangeObnoZo, inputNeiliText.text + "-" + inputWallet.text);

    }
    //进入动画
    public override void OnEnter()
    {
        playForward();
    }
    //休眠动画
    public override void OnPause()
    {
        playBack();
    }
    //恢复动画
    public override void OnResume()
    {
        playForward();
    }
    //退出动画
    public override void OnExit()
    {
        playBack();
    }

    void playForward()
    {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0f, 0f, 0f));
        // Only an IsSync of exactly 0 starts at the confirm box; any other value goes straight to
        // the exchange box. ChangeXFWWW sets IsSync to 1 after a successful password set.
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

    void playBack()
    {
        // All three boxes scale out while the top bar slides up, so the next playForward chooses
        // again which box to show.
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0f, 110f, 0f));
        GameTool.Panel_AnimScale(inputPassBg, false);
        GameTool.Panel_AnimScale(confirmBg, false);
        GameTool.Panel_AnimScale(duihuanBg, false);
    }
}
