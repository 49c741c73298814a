/*
 * Asks whether to stay or leave. Both buttons set MsgCenter.isLeave to true; then Stay pops this
 * panel and Leave quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeavePanel : UIBase
{
    Button StayBtn;
    Button LeaveBtn;

    void Awake()
    {
        StayBtn = transform.Find("StayBtn").GetComponent<Button>();
        LeaveBtn = transform.Find("LeaveBtn").GetComponent<Button>();
        StayBtn.onClick.AddListener(click_StayBtn);
        LeaveBtn.onClick.AddListener(click_LeaveBtn);
    }

    void click_StayBtn()
    {
        MsgCenter.isLeave = true;
        UIManager.Instance.PopPanel();
    }

    void click_LeaveBtn()
    {
        MsgCenter.isLeave = true;
        // Application.Quit is ignored in the Unity editor, so there the panel stays open.
        Application.Quit();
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
    }
    void playBack()
    {
        // With no animation, leaving only schedules the method named active after Duration
        // seconds.
        Invoke("active", Duration);
    }
    #endregion
}
