/*
 * A panel whose back button pops it from UIManager; entering or resuming activates the object and
 * slides upBg to y 0, while pausing or exiting slides it to y 110 and calls active after Duration.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordPanel : UIBase {

    RectTransform upBg;
    Button backBtn;

    void Awake() {
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        // The listener is added in Awake, so it is attached once per instance.
        backBtn.onClick.AddListener(click_BackBtn);
    }

    void click_BackBtn() {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }
    #region 动画部分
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

    void playForward() {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
    }

    void playBack() {
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
    }
    #endregion
}
