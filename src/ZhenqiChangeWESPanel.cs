/*
 * Lets the player exchange an amount of zhenqi. Each time it is enabled, it shows the current
 * total from PlayerInfoStatus and clears the amount field. The change button parses the amount and
 * dispatches it as WWWEvent.ZhenqiChangeWES, or shows a prompt if it does not parse. The detail
 * button pushes the zhenqi record list, and the back button pops this panel.
 */
using System.Globalization;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// zhen qi huan wei wan bi
/// </summary>
public class ZhenqiChangeWESPanel : UIBase
{

    private RectTransform upBg;
    private Button backBtn;
    private Text AllZhenqiText;
    private Text NumInput;
    private Button ChangeBtn;
    private Button DetailBtn;

    private void Awake()
    {
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();

        AllZhenqiText = transform.Find("Bg/Content/HeadBg/nameBg/Text").GetComponent<Text>();
        // This is the Text child of the InputField and holds what the field shows; the field
        // itself is reached as its parent when it is cleared.
        NumInput = transform.Find("Bg/Content/NumInput/Text").GetComponent<Text>();
        ChangeBtn = transform.Find("Bg/Content/ChangeBtn").GetComponent<Button>();
        DetailBtn = transform.Find("DetailBtn").GetComponent<Button>();

        DetailBtn.onClick.AddListener(click_DetailBtn);
        backBtn.onClick.AddListener(click_BackBtn);
        ChangeBtn.onClick.AddListener(click_ChangeBtn);
    }

    private void OnEnable()
    {
        AllZhenqiText.text = PlayerInfoStatus.userinfo.Zhenqi + "";
        NumInput.transform.parent.GetComponent<InputField>().text = string.Empty;
    }

    private void click_DetailBtn()
    {
        ClickAnim(DetailBtn);
        // The record list resets its page count when it is enabled, so each visit starts counting
        // from page 1.
        UIManager.Instance.PushPanel(UIPanelType.zhenqiChangeListPanel);
    }

    private void click_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }

    private void click_ChangeBtn()
    {
        ClickAnim(ChangeBtn);
        float num = 0;
        // Empty or non-numeric input fails the parse and only raises the prompt, so no request is
        // sent.
        if (float.TryParse(NumInput.text, out num))
        {
            // The amount is read in the phone's number format and sent in the invariant one
            // ("1.5"), which the request script posts as it is.
            Dispatch(AreaCode.WWW, WWWEvent.ZhenqiChangeWES, num.ToString(CultureInfo.InvariantCulture));
        }
        else
        {
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "您输入的数量有误！");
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
    }
    private void playBack()
    {
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
    }
}
