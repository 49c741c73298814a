/*
 * Collects a name, mobile number, address and note from four input fields and, when the save
 * button is pressed, packs them into an AddressCode and dispatches it to the WWW area. Replies
 * that arrive as EventCode.UserInfo are shown as prompt text, and that text is blanked whenever
 * the panel is disabled. The four lifecycle overrides share two helpers: enter and resume slide
 * the top bar to y 0, while pause and exit slide it to y 110 and schedule the method named active
 * after Duration.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetPanel : UIBase {

    private InputField nameField;
    private InputField mobileField;
    private InputField addressField;
    private InputField beizhuField;
    private Button backBtn;
    private Button saveBtn;
    private RectTransform upBg;
    private Text prompText;

    private void Awake()
    {
        // Registers for UserInfo before the fields are looked up; Execute reacts only to that code
        // and passes over every other one.
        Bind(EventCode.UserInfo);
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        nameField = transform.Find("NameField").GetComponent<InputField>();
        mobileField = transform.Find("MobileField").GetComponent<InputField>();
        addressField = transform.Find("AddressField").GetComponent<InputField>();
        beizhuField = transform.Find("BeizhuField").GetComponent<InputField>();
        saveBtn = transform.Find("SaveBtn").GetComponent<Button>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        prompText = transform.Find("Promp/Text").GetComponent<Text>();
    }

    void Start()
    {
        addListener();
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case EventCode.UserInfo:
                // Accepts any object and shows its ToString result as the prompt.
                prompText.text = message.ToString();
                break;
            default:
                break;
        }
    }

    void addListener()
    {
        saveBtn.onClick.AddListener(click_SaveBtn);
        backBtn.onClick.AddListener(click_BackBtn);
    }

    void removeListener()
    {
        saveBtn.onClick.RemoveListener(click_SaveBtn);
        backBtn.onClick.RemoveListener(click_BackBtn);
    }

    void click_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }

    void click_SaveBtn()
    {
        ClickAnim(saveBtn);
        sendInfo();
    }

    private void sendInfo() {

        // The field texts are copied exactly as typed, with no trimming or checks, so an empty
        // field is sent as an empty string.
        AddressCode ac = new AddressCode();
        ac.Name = nameField.text;
        ac.Mobile = mobileField.text;
        ac.Address = addressField.text;
        ac.BeizhuInfo = beizhuField.text;
        //发送
        Dispatch(AreaCode.WWW, WWWEvent.SendAddressInfo, ac);
    }

    /// <summary>
    /// 当界面执行进入动画时被调用
    /// </summary>
    public override void OnEnter()
    {
        playForward();
    }

    /// <summary>
    /// 当界面执行暂停动画时被调用
    /// </summary>
    public override void OnPause()
    {
        playBack();
    }

    /// <summary>
    /// 当界面执行继续动画时被调用
    /// </summary>
    public override void OnResume()
    {
        playForward();
    }

    /// <summary>
    /// 当界面执行退出动画时被调用
    /// </summary>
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
        // Invoke finds the method by the name active and calls it after Duration seconds, while
        // the slide below starts at once.
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
    }

    private void OnDisable()
    {
        // Clears the prompt so that a reply to an earlier save does not appear the next time the
        // panel opens.
        prompText.text = null;
    }
}
