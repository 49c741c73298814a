/*
 * Panel whose only control is a back button, which pops the top panel. Entering or resuming
 * activates the object and slides UpBg to the origin. Pausing or exiting slides UpBg up 110 units
 * and schedules the method named active after Duration seconds.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 同证兑换界面 (prefab EWSExchangePanel), opened from the profile screen's TongZhenChangeBtn.
/// </summary>
public class TongZhengChangePanel : UIBase
{
    RectTransform upBg;
    Button backBtn;

    void Awake()
    {
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
    }

    void Start()
    {
        backBtn.onClick.AddListener(click_BackBtn);
    }

    void OnDestroy()
    {
        // Uses the same method group that Start added, so only that handler is removed.
        backBtn.onClick.RemoveListener(click_BackBtn);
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
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
    }

    void playBack()
    {
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
    }
}
