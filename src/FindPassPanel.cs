/*
 * Drives a password-change form. A send button starts a 60-second resend lockout, and a confirm
 * button packs five fields into one string array and dispatches it to the web layer. Both buttons
 * first check that the two password fields match and are not empty. A CountDown coroutine runs
 * from enable to disable, polls the isSend flag set by the send button, and updates the button
 * label each frame. Disabling resets the timer, the limit and the flag, so each showing starts
 * with the lockout cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FindPassPanel: UIBase {

    private RectTransform upBg;
    private InputField passInput;
    private InputField passReInput;
    private InputField authCodeInput;
    private InputField phoneInput;
    private InputField nameInput;
    private Button sendCodeBtn;
    private Text sendCodeText;
    private Button sureBtn;
    private Button backBtn;
    /// <summary>
    /// Seconds elapsed since the last code request; compared against times each frame.
    /// </summary>
    private float timer;
    private bool isSend=false;
    /// <summary>
    /// One array refilled on every confirm; slot order password, repeat, code, phone, name must
    /// match the indices FindPassWWW.ChangePass reads.
    /// </summary>
    private string [] parmstr=new string[5]; 
    /// <summary>
    /// Lockout length in seconds; restored to 60 on disable.
    /// </summary>
    private float times=60f;

    private void Awake() {

        upBg = transform.Find("UpBg").GetComponent<RectTransform >();
        passInput = transform.Find("Bg/PasswordInput").GetComponent<InputField>();
        passReInput = transform.Find("Bg/RePasswordInput").GetComponent<InputField>();
        authCodeInput = transform.Find("Bg/authCodeInput").GetComponent<InputField>();
        phoneInput = transform.Find("Bg/PhoneInput").GetComponent<InputField>();
        nameInput = transform.Find("Bg/JiedianInput").GetComponent<InputField>();
        sendCodeBtn = transform.Find("Bg/SendBtn").GetComponent<Button>();
        sureBtn = transform.Find("Bg/SureBtn").GetComponent<Button>();
        sendCodeText=transform.Find("Bg/SendBtn/Text").GetComponent<Text>();
       
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        backBtn.onClick.AddListener(click_BackBtn);
        sendCodeBtn.onClick.AddListener(click_SendBtn);
        sureBtn.onClick.AddListener(click_SureBtn);
    }
    void Start() {

    }
    void click_BackBtn() {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }
    void OnEnable()
    {
        // Started by name so the StopCoroutine("CountDown") in OnDisable can stop it; the string
        // overload only stops coroutines started by name.
        StartCoroutine("CountDown");
        sendCodeText.text="获取验证码";
        sendCodeBtn.enabled=true;
        passReInput.text=string.Empty;
        passInput.text=string.Empty;
        authCodeInput.text=string.Empty;
        phoneInput.text=string.Empty;
        nameInput.text=string.Empty;
    }
    void OnDisable()
    {
        timer=0f;
        times=60f;
    isSend=false;
        StopCoroutine("CountDown");
    }
    void click_SendBtn()
    {
        ClickAnim(sendCodeBtn);
        // Mismatch is tested before emptiness. Two empty fields compare equal and reach the empty
        // check, while one empty and one filled field reports a mismatch.
        if(!passInput.text.Equals(passReInput.text))
        {
            Dispatch(AreaCode.UI,UIEvent.OpenPromptMessage,"两次密码不一致!");
            return;
        }
        if(string.IsNullOrEmpty(passInput.text)||string.IsNullOrEmpty(passReInput.text))
        {
              Dispatch(AreaCode.UI,UIEvent.OpenPromptMessage,"密码不能为空!");
              return;
        }
        // Setting the flag is what starts the lockout; CountDown picks it up on its next frame.
        isSend=true;
       Dispatch(AreaCode.WWW,WWWEvent.SendPassCode,phoneInput.text);
    }  
    void click_SureBtn()
    {
        ClickAnim(sureBtn);
        if(!passInput.text.Equals(passReInput.text))
        {
            Dispatch(AreaCode.UI,UIEvent.OpenPromptMessage,"两次密码不一致!");
            return;
        }
        if(string.IsNullOrEmpty(passInput.text)||string.IsNullOrEmpty(passReInput.text))
        {
            Dispatch(AreaCode.UI,UIEvent.OpenPromptMessage,"密码不能为空!");
            return;
        }
        parmstr[0]=passInput.text;
        parmstr[1]=passReInput.text;
        parmstr[2]=authCodeInput.text;
        parmstr[3]=phoneInput.text;
        parmstr[4]=nameInput.text;
        Dispatch(AreaCode.WWW,WWWEvent.ChangePass,parmstr);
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
    //播放窗体的动画
    private void playForward()
    {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
    }
    private void playBack()
    {
        Invoke("active",Duration);
        GameTool.Rect_AnimMove(upBg,new Vector3(0,110,0));
    }
    private IEnumerator CountDown()
    {
        while(true)
        {
            // Waits one frame per pass, so timer grows by each frame's deltaTime.
            yield return 0;
            if(isSend)
            {
                timer+=Time.deltaTime;
                if(timer>=times)
                {
                    isSend=false;
                    // Once the limit is reached the button is turned back on and its label
                    // restored, ending the lockout.
                    sendCodeBtn.enabled=true;
                    sendCodeText.text="获取验证码";
                    timer=0f;
                }
                else
                {
                    // Turning off the Button component stops it reacting to clicks during the
                    // lockout.
                    sendCodeBtn.enabled=false;
                    // Shows whole seconds left, truncated: with timer at 12.4 the label reads
                    // (int)47.6, which is 47.
                    sendCodeText.text=((int)(times-timer))+"秒";
                }
            }
        }
    }
}
