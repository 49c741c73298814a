/*
 * Collects the payment password and sends it, with the purchase fields, as a BuyMiji event.
 * Confirming does not close this panel itself. InputPassWWW pops the top panel once the server
 * replies, and a network error leaves it open so the user can try again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Payment-password prompt for a purchase. The purchase fields arrive through InputPass, and
/// InputPassWWW sends them to the server.
/// </summary>
public class InputPassPanel : UIBase
{
    Button closeBtn;
    Button sureBtn;
    Button backBtn;
    RectTransform upBg;
    InputField passinput;
    /// <summary>
    /// Indexes 0 to 2 hold id, type and num in the order InputPassWWW reads them; index 3 is
    /// overwritten with the typed password on confirm.
    /// </summary>
    string[] str = new string[4];

    void Awake()
    {
        Bind(UIEvent.InputPass);
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        closeBtn = transform.Find("BgImg/CloseBtn").GetComponent<Button>();
        sureBtn = transform.Find("BgImg/SureBtn").GetComponent<Button>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        passinput= transform.Find("BgImg/PassInput").GetComponent<InputField>();
        closeBtn.onClick.AddListener(click_CloseBtn);
        sureBtn.onClick.AddListener(click_SureBtn);
        backBtn.onClick.AddListener(click_BackBtn);
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.InputPass:
                {
                    // The message replaces the array outright. It must be a string[] of at least
                    // four elements, or this cast or the later str[3] write throws.
                    str = (string[])message;
                    break;
                }
        }
    }

    private void OnEnable()
    {
        // This clears the previous password each time the panel is shown.
        passinput.text = string.Empty;
    }

    void click_CloseBtn()
    {
        // The close button reuses the back path: it animates backBtn and pops this panel.
        click_BackBtn();
    }

    void click_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }

    void click_SureBtn()
    {
        // The password goes into the same array the event delivered, so a second confirm resends
        // the same fields with the new password.
        str[3] = passinput.text;
        Dispatch(AreaCode.WWW, WWWEvent.BuyMiji, str);
    }

    #region 面板切换动画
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
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
    }

    void playBack()
    {
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
    }
    #endregion

    private void OnDestroy()
    {
        closeBtn.onClick.RemoveListener(click_CloseBtn);
        sureBtn.onClick.RemoveListener(click_SureBtn);
        backBtn.onClick.RemoveListener(click_BackBtn);
    }
}
