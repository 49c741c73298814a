using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// 登录界面
/// </summary>
public class LoginPanel : UIBase {
    private InputField phoneNumberField;            //电话号码输入框
    private InputField passwordInput;               //密码输入框
    private Button loginBtn;                        //登录按钮
    private Button ForgetBtn;                       //忘记密码

    private Text text;                              //提示
    private RectTransform imageRect;
    
    

    void Awake()
    {
        Bind(UIEvent.LoginSucess,UIEvent.LoginError);            //添加到观察者
        phoneNumberField = transform.Find("BG/CenterBg/PhoneNumberField").GetComponent<InputField>();
        passwordInput = transform.Find("BG/CenterBg/PasswordInput").GetComponent<InputField>();
        loginBtn = transform.Find("BG/CenterBg/LoginBtn").GetComponent<Button>();
        ForgetBtn = transform.Find("BG/CenterBg/ForgetBtn").GetComponent<Button>();
        text = transform.Find("BG/CenterBg/Image/Text").GetComponent<Text>();
        imageRect = transform.Find("BG/CenterBg/Image").GetComponent<RectTransform>();
    }

    void Start(){
        init();
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.LoginSucess:
                // The message must be a boxed UIPanelType, because the unboxing cast throws for
                // any other type.
                UIManager.Instance.PushPanel((UIPanelType)message);
                break;
            case UIEvent.LoginError:
                GameTool.Panel_AnimScale(imageRect , true);
                text.text = message.ToString();
                // Invoke finds prompClose by its name string, so renaming the method makes this
                // call do nothing.
                Invoke("prompClose",3);
                break;
            default:
                break;
        }
    }

    void prompClose()
    {
        GameTool.Panel_AnimScale(imageRect , false);
        text.text = string.Empty;
    }

    // 初始化界面
    private void init()
    {
        addListener();
    }

    void OnDestroy()
    {
        removeListener();
    }

    void addListener()
    {
        loginBtn.onClick.AddListener(click_LoginBtn);
        ForgetBtn.onClick.AddListener(click_ForgetBtn);
    }

    void removeListener()
    {
        loginBtn.onClick.RemoveListener(click_LoginBtn);
        ForgetBtn.onClick.RemoveListener(click_ForgetBtn);
    }

    /// <summary>
    /// OnEnable runs each time playForward reactivates the object, so both fields are empty
    /// whenever the panel is shown again.
    /// </summary>
    void OnEnable()
    {
        phoneNumberField.text = string.Empty;
        passwordInput.text = string.Empty;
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

	void click_SendBtn()
	{
        if (phoneNumberField.text!=null && phoneNumberField.text.Length == 11 && GameTool.IsNumber(phoneNumberField.text))
        {
            isSend = true;
        }
        else
        {
           text.text = "号码不正确";
        }

	}

	void click_LoginBtn()
	{
		ClickAnim(loginBtn);
		// The fields are sent exactly as typed, with no local checks, so empty strings are sent
		// too. Array order is phone number, then password.
		Dispatch(AreaCode.WWW, WWWEvent.LogintWWW, new string[]{phoneNumberField.text,passwordInput.text});
    }

    void click_ForgetBtn()
    {
	    ClickAnim(ForgetBtn);
	    UIManager.Instance.PushPanel(UIPanelType.ForgetPassPanel);
    }

    // Animation
    void playForward()
    {
        this.gameObject.SetActive(true);
    }

    void playBack()
    {
        Invoke("active" , Duration);
    }

    float timer;
    bool isSend;
    float times = 60f;

    IEnumerator CountDown()
	{
		while (true)
		{
			yield return 0;
			if (isSend)
			{
				timer += Time.deltaTime;
				if (timer >= times)
				{
					isSend = false;
					timer = 0;
				}
			}
		}
	}
}
