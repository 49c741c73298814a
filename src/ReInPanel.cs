/*
 * Drives the exchange panel: depending on the player's sync state it shows a confirm dialog, a
 * set-password dialog or an exchange dialog, and forwards user actions as WWW-area events handled
 * by ReInWWW. Replies return through Execute as UserIsExist, SetPassword and ReInZhenqi codes,
 * which choose the visible dialog or pop the panel. References are found in Awake, listeners are
 * added in Start, and OnEnable resets the inputs each time the panel shows.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ReInPanel : UIBase {

    RectTransform upBg;
    RectTransform confirmBg;
    RectTransform duihuanBg;
    RectTransform inputPassBg;
    Button closeBtn;
    Button setPassSureBtn;
    Button setPassCloseBtn;
    Button confirmCloseBtn;
    Button confirmCloseBtn2;
    Button confirmSureBtn;
    Button duihuanCloseBtn;
    Button duihuanSureBtn;
    Text inputPassText;
    Text reinputPassText;

    Text ownedZhenqiText;
    Text inputZhenqiText;

    /// <summary>
    /// Runs before OnEnable and Start, which both use these references; each path must exist under
    /// this transform, since the Find result is used without a check.
    /// </summary>
    void Awake() {
        Bind(UIEvent.UserIsExist, UIEvent.SetPassword, UIEvent.ReInZhenqi);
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
        ownedZhenqiText = transform.Find("Bg/ChangeXFBg/Image/Text").GetComponent<Text>();
        inputZhenqiText = transform.Find("Bg/ChangeXFBg/NumInput/Text").GetComponent<Text>();
        inputPassText = transform.Find("Bg/InputPasswordBg/InputPass/Text").GetComponent<Text>();
        reinputPassText = transform.Find("Bg/InputPasswordBg/ReInputPass/Text").GetComponent<Text>();
    }

    public override void Execute(int eventCode, object message) {
        switch (eventCode) {
            case UIEvent.UserIsExist:
                // Unboxing cast: the message must be a boxed int. A value of 1 means the account
                // exists, so the exchange dialog opens; any other value opens the set-password
                // dialog.
                if ((int)message == 1) {
                    GameTool.Panel_AnimScale(confirmBg, false);
                    GameTool.Panel_AnimScale(duihuanBg, true);
                    GameTool.Panel_AnimScale(inputPassBg, false);
                }
                else {
                    GameTool.Panel_AnimScale(confirmBg, false);
                    GameTool.Panel_AnimScale(duihuanBg, false);
                    GameTool.Panel_AnimScale(inputPassBg, true);
                }
                break;

            case UIEvent.SetPassword:
                // Only success changes dialogs; on 0 the password dialog stays open and ReInWWW
                // shows the server message.
                if ((int)message == 1) {
                    GameTool.Panel_AnimScale(inputPassBg, false);
                    GameTool.Panel_AnimScale(confirmBg, false);
                    GameTool.Panel_AnimScale(duihuanBg, true);
                }
                break;

            case UIEvent.ReInZhenqi:
                if ((int)message == 1) {
                    // On 1 the exchange succeeded and the panel closes; otherwise the sure button
                    // disabled in click_duihuanSureBtn is re-enabled for a retry.
                    UIManager.Instance.PopPanel();
                }
                else {
                    duihuanSureBtn.enabled = true;
                }
                break;
            default:
                break;
        }
    }

    void Start() {
        // Several close buttons share click_CloseBtn, which always plays ClickAnim on closeBtn,
        // whichever one was pressed.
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

    void OnEnable() {
        // Runs on every activation, so a button left disabled by an unanswered request is
        // re-enabled, the owned value is reread from userinfo, and the input resets to 0, which
        // the exchange check rejects until the user types a number.
        duihuanSureBtn.enabled = true;
        ownedZhenqiText.text = PlayerInfoStatus.userinfo.ZhenqiValue;
        inputZhenqiText.transform.parent.GetComponent<InputField>().text = "0";
        inputZhenqiText.text = "0";
    }

    void click_CloseBtn() {
        ClickAnim(closeBtn);
        UIManager.Instance.PopPanel();
    }

    void click_ConfirmSureBtn() {
        // Sends the stored mobile to ReInWWW, whose UserIsExist reply decides between the exchange
        // and password dialogs.
        Dispatch(AreaCode.WWW, UIEvent.JUMPINPUTPASSWORD, PlayerInfoStatus.userinfo.Mobile);
    }

    void click_SetPassSureBtn() {
        // Compares the displayed Text of both fields, reporting a mismatch first and then the
        // length. Example: 12345 typed twice passes the match but fails the six-character minimum.
        if (!reinputPassText.text.Equals(inputPassText.text)) {
            Dispatch(AreaCode.UI,UIEvent.OpenPromptMessage,"两次密码输入不一致");
            return;
        }
        if (inputPassText.text.Length < 6) {
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "密码至少六位");
            return;
        }
        Dispatch(AreaCode.WWW, UIEvent.SETSYNCSTATE, reinputPassText.text);
    }

    void click_duihuanSureBtn() {
        if (string.IsNullOrEmpty(inputZhenqiText.text) || inputZhenqiText.text.Equals("0")) {
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "兑换数量不能为空");
            return;
        }
        // int.Parse needs whole-number text and throws on anything else, while the owned value may
        // hold decimals. Example: an input of 150 against an owned 120.5 is rejected, and 120
        // passes.
        if (int.Parse(inputZhenqiText.text) > float.Parse(ownedZhenqiText.text)) {
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "兑换数量不能大于已拥有的真气值");
            return;
        }
        // Disabled before sending so repeated clicks send no duplicate requests; a ReInZhenqi
        // reply or OnEnable turns it back on.
        duihuanSureBtn.enabled = false;
        Dispatch(AreaCode.WWW, WWWEvent.ReInZhenqi, float.Parse(inputZhenqiText.text));
    }
    #region 动画部分
    public override void OnEnter() {
        playForward();
    }

    public override void OnPause() {
        playBack();
    }

    public override void OnResume() {
        playForward();
    }

    public override void OnExit() {
        playBack();
    }

    void playForward() {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
        // With IsSync at 0 the confirm dialog opens first; otherwise the player goes straight to
        // the exchange dialog.
        if (PlayerInfoStatus.userinfo.IsSync.Equals(0)) {
            GameTool.Panel_AnimScale(inputPassBg, false);
            GameTool.Panel_AnimScale(confirmBg, true);
            GameTool.Panel_AnimScale(duihuanBg, false);
        }
        else {
            GameTool.Panel_AnimScale(inputPassBg, false);
            GameTool.Panel_AnimScale(confirmBg, false);
            GameTool.Panel_AnimScale(duihuanBg, true);
        }
    }

    void playBack() {
        // Invoke runs the method named active on this object after Duration seconds, so the slide
        // and scale-out below can play first.
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
        GameTool.Panel_AnimScale(inputPassBg, false);
        GameTool.Panel_AnimScale(confirmBg, false);
        GameTool.Panel_AnimScale(duihuanBg, false);
    }
    #endregion
}
