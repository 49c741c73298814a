/*
 * Runs a real-name form: the confirm button sends the two input fields to the WWW area as a
 * RealNameCode. Two incoming events decide whether the form or the already-verified view is scaled
 * in. A successful submission swaps the views and pops the panel, and leaving the panel scales
 * both views down.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Real-name verification. RealNameAlready decides whether the form or the "already verified" view
/// is shown. RealNameSuccess reports the result of a submission.
/// </summary>
public class RealNamePanel : UIBase
{
    private Button sureBtn;
    private Button backBtn;
    private InputField nameField;
    private InputField codeField;
    private RectTransform upBg;
    private RectTransform realNameBg;
    private RectTransform alreadyBg;
    private void Awake()
    {
        Bind(UIEvent.RealNameSuccess,UIEvent.RealNameAlready);
        sureBtn = transform.Find("RealNameBg/SureBtn").GetComponent<Button>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        nameField = transform.Find("RealNameBg/NameField").GetComponent<InputField>();
        codeField = transform.Find("RealNameBg/CodeField").GetComponent<InputField>();
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        realNameBg = transform.Find("RealNameBg").GetComponent<RectTransform>();
        alreadyBg = transform.Find("AlreadyBg").GetComponent<RectTransform>();
    }

    private void Start()
    {
        addListener();
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.RealNameSuccess:
                // Both events require a non-null message, since each is turned into a string
                // before it is matched.
                showPromUI(message.ToString());
                break;
            case UIEvent.RealNameAlready:
                isAlready(message.ToString());
                break;
            default:
                break;
        }
    }

    private void isAlready(string str)
    {
        // "1" scales in alreadyBg and "0" scales in the form. Any other value shows neither,
        // leaving only the top bar visible.
        switch (str)
        {
            case "1" :
                GameTool.Panel_AnimScale(alreadyBg,true);
                break;
            case "0" :
                GameTool.Panel_AnimScale(realNameBg,true);
                break;
            default:
                break;
        }
    }
    private void showPromUI(string str)
    {
        // Only "1" counts as success: the form is swapped for alreadyBg and the panel is popped.
        // Any other result leaves the form open with its input and shows no message.
        switch (str)
        {
            case "1" :
                GameTool.Panel_AnimScale(realNameBg,false);
                GameTool.Panel_AnimScale(alreadyBg,true);
                UIManager.Instance.PopPanel();
                break;
            default:
                break;
        }
    }

    private void addListener() 
    {
        sureBtn.onClick.AddListener(click_SureBtn);
        backBtn.onClick.AddListener(click_BackBtn);
    }
    private void removeListener()
    {
        sureBtn.onClick.RemoveListener(click_SureBtn);
        backBtn.onClick.RemoveListener(click_BackBtn);
    }
    private void click_SureBtn()
    {
        ClickAnim(sureBtn);
        sendRealNameInfo();

    }
    private void click_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }

    private void sendRealNameInfo()
    {
        // If either field is empty, the submission stops silently. The code field is not checked
        // in any other way before it is dispatched.
        if(string.IsNullOrEmpty(nameField.text) || string.IsNullOrEmpty(codeField.text))
        {
            return ;
        }
        // A new RealNameCode is built on every submission from the current field texts.
        RealNameCode data = new RealNameCode();
        data.Name = nameField.text;
        data.Code = codeField.text;
        Dispatch(AreaCode.WWW, WWWEvent.RealName,data);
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
        // Activation comes before the slide. Which view appears afterwards is left to the next
        // RealNameAlready event.
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
    }
    private void playBack()
    {
        // Invoke calls the method named "active" by name after Duration seconds, while the bar
        // slides up to y 110.
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg,new Vector3(0,110,0));
        // Both views are scaled down so the next opening shows neither until RealNameAlready arrives.
        GameTool.Panel_AnimScale(realNameBg,false);
        GameTool.Panel_AnimScale(alreadyBg,false);
    }
}
