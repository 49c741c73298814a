/*
 * Drives a share screen: two buttons dispatch a ShareInfo event to the WWW area, and a back button
 * pops the panel through UIManager. The UIBase lifecycle hooks pair up, with entering and resuming
 * calling playForward and pausing and exiting calling playBack. Those two methods slide the top
 * bar, scale the centre box and toggle this object's backdrop image. A separate prompt box shows a
 * text notice that closes itself after three seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class SharePanel : UIBase
{

    RectTransform upBg;

    Button friendBtn;

    Button quanBtn;

    Button backBtn;

    Image thisBg;

    RectTransform bgRect;

    Text prompInfo;

    RectTransform rectPromp;

    Image prompImage;

    /// <summary>
    /// Resolves child objects by path; if a child is renamed or missing, Find returns null and the
    /// chained GetComponent throws.
    /// </summary>
    void Awake()
    {
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        friendBtn = transform.Find("bg/FriendBtn").GetComponent<Button>();
        quanBtn = transform.Find("bg/QuanBtn").GetComponent<Button>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        thisBg = GetComponent<Image>();
        bgRect = transform.Find("bg").GetComponent<RectTransform>();

        prompInfo = transform.Find("promp/rectPromp/Text").GetComponent<Text>();
        rectPromp = transform.Find("promp/rectPromp").GetComponent<RectTransform>();
        prompImage = transform.Find("promp").GetComponent<Image>();
    }

    void Start()
    {
        // Runs after Awake, so the button fields are already filled when listeners attach.
        addListener();
    }

    void addListener()
    {
        friendBtn.onClick.AddListener(click_FriendBtn);
        quanBtn.onClick.AddListener(click_QuanBtn);
        backBtn.onClick.AddListener(Click_BackBtn);
    }

    void removeListener()
    {
        friendBtn.onClick.RemoveListener(click_FriendBtn);
        quanBtn.onClick.RemoveListener(click_QuanBtn);
        backBtn.onClick.RemoveListener(Click_BackBtn);
    }

    void click_FriendBtn()
    {
        ClickAnim(friendBtn);
        // The payload tells the receiver which target was chosen: 1 for the friend button, 2 for
        // the quan button.
        Dispatch(AreaCode.WWW, WWWEvent.ShareInfo, 1);
    }

    void click_QuanBtn()
    {
        ClickAnim(quanBtn);
        Dispatch(AreaCode.WWW, WWWEvent.ShareInfo, 2);
    }

    void Click_BackBtn()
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
        // Showing puts the top bar at offset (0, 0, 0), and playBack moves it back to (0, 110, 0).
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
        GameTool.Panel_AnimScale(bgRect, true);
        thisBg.enabled = true;
    }

    void playBack()
    {
        // The delayed "active" call fires Duration seconds after the hide tweens start.
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
        GameTool.Panel_AnimScale(bgRect, false);
        thisBg.enabled = false;
    }

    public void OpenPromptsInfo(string prompt)
    {
        openPrompt();
        // Adds an exclamation mark, so "Shared" is shown as "Shared!".
        prompInfo.text = prompt + "!";
        // A notice stays three seconds; an earlier notice's pending close is cancelled.
        CancelInvoke("closePrompt");
        Invoke("closePrompt", 3);
    }

    public void closePrompt()
    {
        GameTool.Panel_AnimScale(rectPromp, false);
        prompImage.enabled = false;
    }

    public void openPrompt()
    {
        GameTool.Panel_AnimScale(rectPromp, true);
        prompImage.enabled = true;
    }
}
