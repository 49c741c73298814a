using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dialog for a session ended elsewhere. Confirming closes it and closes the fight panel (CloseFightPanel).
/// </summary>
public class KickedOutPanel : UIBase
{
    RectTransform bg;
    Button surBtn;

    void Awake()
    {
        bg = transform.Find("Bg").GetComponent<RectTransform>();
        surBtn = transform.Find("Bg/SureBtn").GetComponent<Button>();
    }
    void Start()
    {
        // The listener is attached in Start, after Awake has found the button, so it is added once
        // per instance.
        addListener();
    }


    void addListener()
    {
        surBtn.onClick.AddListener(click_SureBtn);
    }

    void removeListener()
    {
        surBtn.onClick.RemoveListener(click_SureBtn);
    }

    void click_SureBtn()
    {
        ClickAnim(surBtn);
        // The dialog is popped before CloseFightPanel is dispatched, so it is already off the
        // panel stack when the fight panel closes.
        UIManager.Instance.PopPanel();
        Dispatch(AreaCode.UI, UIEvent.CloseFightPanel, "0");
    }


    #region 界面出场动画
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
        GameTool.Panel_AnimScale(bg, true);
    }
    void playBack()
    {
        Invoke("active", Duration);
        GameTool.Panel_AnimScale(bg, false);
    }
    #endregion
}
