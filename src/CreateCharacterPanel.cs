/*
 * Lets the player choose a gender and type a name for a new character, then sends both on. Awake
 * subscribes to two UI event codes and looks up the child widgets by path, Start wires the three
 * buttons, and OnEnable resets the panel. The two gender buttons set isMan, and changeGender
 * slides the portraits and tints the chosen button green. The confirm button packs gender and name
 * into a UserInfo and dispatches it only when the name is non-empty. Execute then pushes the next
 * panel when the save finishes, or shows an incoming message as prompt text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 创建角色的面板
/// </summary>
public class CreateCharacterPanel : UIBase
{
    //男女图片
    private RectTransform manImageRect;
    private RectTransform womenImageRect;

    //性别按钮
    private Button manBtn;
    private Button womenBtn;

    //姓名框
    private InputField playerNameField;
    private Button sureBtn;

    //提示文字
    private Text prompText;

    //性别
    private bool isMan;


    #region 系统函数
    // Use this for initialization
    void Awake()
    {
        // Only these two codes reach Execute; any other UI event is ignored by this panel.
        Bind(UIEvent.SetGenderIsDone,UIEvent.SHOW_FINANCING);
        // Each path must match the panel's child hierarchy, because a missing child makes Find
        // return null and the GetComponent call then throws.
        manImageRect = transform.Find("Gender/ManImage").GetComponent<RectTransform>();
        womenImageRect = transform.Find("Gender/WomenImage").GetComponent<RectTransform>();
        manBtn = transform.Find("Gender/ChangeBg/ManBtn").GetComponent<Button>();
        womenBtn = transform.Find("Gender/ChangeBg/WomenBtn").GetComponent<Button>();
        playerNameField = transform.Find("Gender/ChangeBg/NameField").GetComponent<InputField>();
        sureBtn = transform.Find("Gender/ChangeBg/SureBtn").GetComponent<Button>();
        prompText = transform.Find("PrompText").GetComponent<Text>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Listeners are added once here and removed in OnDestory, so enabling the panel again does
        // not stack duplicate handlers.
        addListener();
    }
    private void OnEnable()
    {
        // Runs every time the panel is enabled, so reopening starts as female, shown as such, with
        // a blank name.
        isMan = false;
        changeGender();
        playerNameField.text = string.Empty;
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.SetGenderIsDone:
                // The next panel is pushed on top of this one, which triggers this panel's
                // OnPause.
                UIManager.Instance.PushPanel(UIPanelType.ChangeMenpaiPanel);
                break;
            case UIEvent.SHOW_FINANCING:
                // The message must not be null, since ToString is called on it directly.
                prompText.text = message.ToString();
                break;
        }
    }

    #endregion

    #region 监听
    void addListener()
    {
        manBtn.onClick.AddListener(click_ManBtn);
        womenBtn.onClick.AddListener(click_WomanBtn);
        sureBtn.onClick.AddListener(click_SureBtn);
    }
    void removeListener()
    {
        manBtn.onClick.RemoveListener(click_ManBtn);
        womenBtn.onClick.RemoveListener(click_WomanBtn);
        sureBtn.onClick.RemoveListener(click_SureBtn);
    }
    void click_ManBtn()
    {
        ClickAnim(manBtn);
        isMan = true;
        changeGender();
    }
    void click_WomanBtn()
    {
        ClickAnim(womenBtn);
        isMan = false;
        changeGender();
    }
    void click_SureBtn()
    {
        ClickAnim(sureBtn);
        sendInfo();
    }
    #endregion

    #region 逻辑
    void sendInfo()
    {
        UserInfo info = new UserInfo();
        if (isMan == false)
            info.Gender = "women";
        else
            info.Gender = "man";
        // An empty name stops here silently, so nothing is dispatched and the prompt text stays
        // unchanged.
        if (!string.IsNullOrEmpty(playerNameField.text))
        {
            info.Name = playerNameField.text;
            Dispatch(AreaCode.WWW, WWWEvent.SavePlayerGender, info);
        }
        else return;
    }
    void changeGender()
    {
        if (isMan == false)
        {
            // The unselected portrait slides 720 units sideways and the selected one moves to x =
            // 0, both at y = 170; choosing male sends the female image to x = 720 and the male
            // image to x = 0.
            GameTool.Rect_AnimMove(manImageRect, new Vector3(-720, 170, 0));
            GameTool.Rect_AnimMove(womenImageRect, new Vector3(0, 170, 0));
            manBtn.image.color = Color.white;
            womenBtn.image.color = Color.green;
        }
        else
        {
            GameTool.Rect_AnimMove(womenImageRect, new Vector3(720, 170, 0));
            GameTool.Rect_AnimMove(manImageRect, new Vector3(0, 170, 0));
            manBtn.image.color = Color.green;
            womenBtn.image.color = Color.white;
        }
    }
    IEnumerator ChangeGender()
    {
        while (true)
        {
            yield return 0;
            changeGender();
        }
    }
    #endregion


    #region 关闭
    public override void OnDestory()
    {
        removeListener();
    }
    /// <summary>
    /// OnEnter and OnResume show the object at once, while OnPause and OnExit use Invoke to call a
    /// method named "active" after Duration seconds.
    /// </summary>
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
    #endregion

    #region 动画
    void playForward()
    {
        this.gameObject.SetActive(true);
    }
    void playBack()
    {
        Invoke("active", Duration);
    }
    #endregion
}
