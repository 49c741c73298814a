/*
 * Shows a text, read from bg/Textemail, that the player can copy to the clipboard. The copy button
 * plays a scale animation and the Button_01 sound before copying, and the back button pops the
 * panel. Entering or resuming activates the panel, slides the top bar in and scales the background
 * up; pausing or exiting reverses both and schedules active after Duration.
 */
using UnityEngine;
using UnityEngine.UI;

public class kefuUIPanel : UIBase {
    private Button backBtn;
    private RectTransform upBg;
    private RectTransform bgRect;
    private Button CopyBtn;
    private Text emailtext;

#region tools
void click_CopyBtn()
    {
        ClickAnim(CopyBtn);
        //复制
        GameTool.Button_AnimScale(CopyBtn);
        Dispatch(AreaCode.AUDIO, AudioEvent.AUDIO_BUTTON, "Button_01");
        // The text copied is whatever the label shows at the moment of the tap.
        GameTool.CopyToClipboard(emailtext.text);
    
    }
#endregion
#region method
#region built-in method
void Awake()
{
backBtn=transform.Find("UpBg/BackBtn").gameObject.GetComponent<Button>();
	upBg=transform.Find("UpBg").gameObject.GetComponent<RectTransform>();
	bgRect=transform.Find("bg").gameObject.GetComponent<RectTransform>();
	CopyBtn=transform.Find("bg/CopyBtn").gameObject.GetComponent<Button>();
	emailtext=transform.Find("bg/Textemail").gameObject.GetComponent<Text>();
    	CopyBtn.onClick.AddListener(click_CopyBtn);
}
    void Start()
    {

backBtn.onClick.AddListener(Click_BackBtn);
    }
void Click_BackBtn()
{
    ClickAnim(backBtn);
    UIManager.Instance.PopPanel();
}
#endregion
#region Unity4.6+ framework override method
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
#endregion

    void playForward() {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
        GameTool.Panel_AnimScale(bgRect, true);
    }

    void playBack() {
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
        GameTool.Panel_AnimScale(bgRect, false);
    }

#endregion
}
