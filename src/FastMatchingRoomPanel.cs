/*
 * Lets the player pick a room type and sends a fast-matching request for it. Each of the three
 * buttons under Bg builds a FastMatchingCode from the saved LocalId and the name of its Image's
 * overrideSprite. That code goes to the NET area as JSON. The close button pops the panel. OnEnter
 * and OnResume scale Bg in and show the backdrop Image. OnPause and OnExit scale Bg out, hide the
 * backdrop and schedule the method named active after Duration seconds.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 快速匹配：选择房间类型后发送匹配请求
/// </summary>
public class FastMatchingRoomPanel : UIBase
{
    private RectTransform bgRect;
    private Image imageBg;
    private Button closeBtn;
    private Button[] pourBtns;

    private void Awake()
    {
        imageBg = transform.GetComponent<Image>();
        bgRect = transform.Find("Bg").GetComponent<RectTransform>();
        closeBtn = transform.Find("Bg/closeBtn").GetComponent<Button>();
        pourBtns = new Button[] {
            transform.Find("Bg/YQBtn").GetComponent<Button>(),
            transform.Find("Bg/WQBtn").GetComponent<Button>(),
            transform.Find("Bg/WBtn").GetComponent<Button>() };
    }

    private void Start()
    {
        closeBtn.onClick.AddListener(click_CloseBtn);
        for (int i = 0; i < pourBtns.Length; i++)
        {
            // The local copy gives each lambda its own button. Capturing pourBtns[i] would read i
            // after the loop ends, when it is 3, and index out of range.
            Button btn = pourBtns[i];
            btn.onClick.AddListener(() => click_PourBtn(btn));
        }
    }

    private void click_CloseBtn()
    {
        ClickAnim(closeBtn);
        UIManager.Instance.PopPanel();
    }

    /// <summary>
    /// 房间类型为按钮图片名
    /// </summary>
    private void click_PourBtn(Button btn)
    {
        ClickAnim(btn);
        FastMatchingCode code = new FastMatchingCode(FightEvent.FastMatchingRoom, PlayerPrefs.GetInt("LocalId").ToString(), btn.image.overrideSprite.name);
        Dispatch(AreaCode.NET, MsgEventCode.NET_MSG_Event, JsonMapper.ToJson(code));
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
        GameTool.Panel_AnimScale(bgRect, true);
        imageBg.enabled = true;
        gameObject.SetActive(true);
    }

    private void playBack()
    {
        GameTool.Panel_AnimScale(bgRect, false);
        imageBg.enabled = false;
        Invoke("active", Duration);
    }
}
