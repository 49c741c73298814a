/*
 * Pop-up whose back button pushes the room-change panel on top of it instead of closing it.
 * OnPause then shrinks this box while the new panel covers it, and OnResume grows it back.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class DissolvePanel : UIBase
{
    private Button backBtn;
    private RectTransform bgRect;
    void Awake()
    {
        bgRect = (RectTransform)transform.Find("Bg");
        backBtn = transform.Find("Bg/BackBtn").GetComponent<Button>();
    }

    private void Start()
    {
        addListener();
    }

    void addListener()
    {
        backBtn.onClick.AddListener(click_BackBtn);
    }

    void removeListener()
    {
        backBtn.onClick.RemoveListener(click_BackBtn);
    }

    void click_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PushPanel(UIPanelType.ChangeFightRoomPanel);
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
        GameTool.Panel_AnimScale(bgRect, true);
        gameObject.SetActive(true);
    }

    void playBack()
    {
        GameTool.Panel_AnimScale(bgRect, false);
        // Deferring active by Duration lets the shrink play first.
        Invoke("active", Duration);
    }
}
