/*
 * Lets the player rename: on enable it shows the current name from PlayerInfoStatus.userinfo and
 * clears the input, and the sure button sends a non-empty new name to the WWW area as ChangeName.
 * When the UI-side ChangeName event returns 1 the panel pops itself, and any other value leaves it
 * open. The close and back buttons both pop the panel, and OnDestroy removes the listeners that
 * Awake added.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeNamePanel : UIBase
{
    InputField newNameText;
    Text usedNameText;
    Button closeBtn;
    Button sureBtn;

    Button backBtn;
    RectTransform upBg;

    void Awake()
    {
        Bind(UIEvent.ChangeName);
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();

        usedNameText = transform.Find("BgImg/UsedNameBg/UsedNameText").GetComponent<Text>();
        // The InputField itself: its child Text draws only the visible part of a long name.
        newNameText = transform.Find("BgImg/NameInput").GetComponent<InputField>();
        closeBtn = transform.Find("BgImg/CloseBtn").GetComponent<Button>();
        sureBtn = transform.Find("BgImg/SureBtn").GetComponent<Button>();

        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();

        closeBtn.onClick.AddListener(click_CloseBtn);
        sureBtn.onClick.AddListener(click_SureBtn);

        backBtn.onClick.AddListener(click_BackBtn);

    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.ChangeName:
                // The message must be a boxed int, or the unboxing cast throws.
                if ((int)message == 1)
                {
                    UIManager.Instance.PopPanel();
                }
                break;

            default:
                break;
        }
    }
    void OnEnable()
    {
        usedNameText.text = PlayerInfoStatus.userinfo.Name;
        newNameText.text = string.Empty;
    }
    void click_CloseBtn()
    {
        // Close reuses the back handler, so the click animation plays on backBtn and not on
        // closeBtn.
        click_BackBtn();
    }
    void click_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }
    void click_SureBtn()
    {
        // Only an empty string is rejected; a name of only spaces goes on to the server.
        if (string.IsNullOrEmpty(newNameText.text))
        {
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "新昵称不能为空");
            return;
        }
        Dispatch(AreaCode.WWW, WWWEvent.ChangeName, newNameText.text);
    }
    //进入动画
    public override void OnEnter()
    {
        playForward();
    }
    //休眠动画
    public override void OnPause()
    {
        // Pausing slides the top bar up and schedules active, unlike the hall panel, whose OnPause
        // does nothing.
        playBack();
    }
    //恢复动画
    public override void OnResume()
    {
        playForward();
    }
    //退出动画
    public override void OnExit()
    {
        playBack();
    }

    void playForward()
    {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0f, 0f, 0f));
    }

    void playBack()
    {
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0f, 110f, 0f));
    }

    void OnDestroy()
    {
        closeBtn.onClick.RemoveListener(click_CloseBtn);
        sureBtn.onClick.RemoveListener(click_SureBtn);

        backBtn.onClick.RemoveListener(click_BackBtn);
    }

}
