using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 手续费页面（钱包的手续费提示打开）
/// </summary>
public class FeeRecordPanel : UIBase
{
    private RectTransform upBg;
    private Button backBtn;

    private void Awake()
    {
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        backBtn.onClick.AddListener(click_BackBtn);
    }

    private void click_BackBtn()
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

    private void playForward()
    {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
    }

    private void playBack()
    {
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
    }
}
