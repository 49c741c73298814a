/*
 * Lets the player convert neili into WES. It shows the current neili total, reads an amount typed
 * into an input field and dispatches it to NeiliChangeWESWWW. The detail button opens the change
 * history panel, and the back button pops this panel off the UI stack.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 内力兑换wes
/// </summary>
public class NeiliChangeWESPanel : UIBase
{

    private RectTransform upBg;
    private Button backBtn;

    private Text AllNeiliText;

    private Text NumInput;
    private Button ChangeBtn; // 兑换按钮

    private Button DetailBtn;
    void Awake()
    {
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        AllNeiliText = transform.Find("Bg/Content/HeadBg/nameBg/Text").GetComponent<Text>();
        // This is the Text child of the InputField, so the amount is read from the text the field
        // displays.
        NumInput = transform.Find("Bg/Content/NumInput/Text").GetComponent<Text>();
        ChangeBtn = transform.Find("Bg/Content/ChangeBtn").GetComponent<Button>();

        DetailBtn = transform.Find("DetailBtn").GetComponent<Button>();

        DetailBtn.onClick.AddListener(click_DetailBtn);
        backBtn.onClick.AddListener(click_BackBtn);
        ChangeBtn.onClick.AddListener(click_ChangeBtn);

    }

    void OnEnable()
    {
        // The total is refreshed from PlayerInfoStatus and the input cleared on every enable, so
        // an old amount is not shown when the panel reopens.
        AllNeiliText.text = PlayerInfoStatus.userinfo.Gameneili + "";
        NumInput.transform.parent.GetComponent<InputField>().text = "";
    }

    void click_ChangeBtn()
    {
        ClickAnim(ChangeBtn);
        float num = 0f;
        // Empty or non-numeric text fails here and shows the prompt instead of sending anything;
        // zero and negative numbers still parse and are sent.
        if (float.TryParse(NumInput.text, out num))
        {

            // Read in the phone's number format and sent as invariant text, so 12.5 goes out as
            // "12.5" whatever the phone's decimal separator.
            Dispatch(AreaCode.WWW, WWWEvent.NeiliChangeWES, num.ToString(CultureInfo.InvariantCulture));
        }
        else
        {
            Dispatch(AreaCode.UI,UIEvent.OpenPromptMessage, "您输入的数量有误！");
        }
    }

    void click_DetailBtn()
    {
        ClickAnim(DetailBtn);
        UIManager.Instance.PushPanel(UIPanelType.NeiliChangeListPanel);
    }

    void click_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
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

    void playForward()
    {
        this.gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
    }

    void playBack()
    {
        // Schedules the method named active after Duration while upBg slides up to y 110.
        // playForward reactivates the object and slides upBg back to 0.
        this.Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110f, 0));
    }


}
