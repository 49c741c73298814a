/*
 * Task menu panel with three buttons: invite friends and real-name verification push their panels
 * onto the UIManager stack, and back pops this one. Listeners are added in Start and removed in
 * OnDestroy. Entering or resuming reactivates the object and moves upBg to the origin. Pausing or
 * exiting moves it to y 110 and schedules the method named active after Duration seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TaskPanel : UIBase {
    private RectTransform upBg;
    private Button addFriendBtn;//邀请好友
    private Button realNameBtn;//实名认证
    private Button backBtn; //返回按钮


    public TaskPanel() {
    }

    /// <summary>
    /// Transform.Find returns null when a path does not match the child hierarchy, so renaming any
    /// of these children makes GetComponent throw here.
    /// </summary>
    private void Awake() {
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        addFriendBtn = transform.Find("taskBtnBg/Content/FindFriendBtn")
            .GetComponent<Button>();
        realNameBtn = transform.Find("taskBtnBg/Content/RealNameBtn")
            .GetComponent<Button>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();

    }

    void Start() {
        init();
    }

    private void init() {
        addListener();
    }


    private void OnDestroy() {
        removeListener();
    }

    void addListener() {
        addFriendBtn.onClick.AddListener(click_AddFriendBtn);
        realNameBtn.onClick.AddListener(click_RealNameBtn);
        backBtn.onClick.AddListener(click_BackBtn);
    }

    void removeListener() {
        addFriendBtn.onClick.RemoveListener(click_AddFriendBtn);
        realNameBtn.onClick.RemoveListener(click_RealNameBtn);
        backBtn.onClick.RemoveListener(click_BackBtn);
    }

    /// <summary>
    /// 邀请好友
    /// </summary>
    private void click_AddFriendBtn() {
        ClickAnim(addFriendBtn);
        UIManager.Instance.PushPanel(UIPanelType.InviteFriendPanel);
    }
    /// <summary>
    /// 实名认证
    /// </summary>
    private void click_RealNameBtn() {
        ClickAnim(realNameBtn);
        UIManager.Instance.PushPanel(UIPanelType.RealNamePanel);

    }
    /// <summary>
    /// 返回
    /// </summary>
    private void click_BackBtn() {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }

    public override void OnEnter() {
        playForward();
    }

    public override void OnPause() {
        playBack();

    }

    public override void OnResume() {
        playForward();

    }

    public override void OnExit() {
        playBack();

    }


    private void playForward() {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
    }

    private void playBack() {
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
        // Invoke finds the method by its name on this component, so the string must match a method
        // name exactly; the call runs Duration seconds after the move is started.
        Invoke("active", Duration);
    }
}
