/*
 * Serves as a shop menu with six category buttons in a scroll view and three buttons in a bottom
 * bar. Each category button pushes the same ShopPanel and then dispatches E_SHOP_TYPE to the UI
 * area with its own menpai value, so the pushed panel learns which category to show. The
 * bottom-bar buttons push other panels without a payload. Opening and resuming slide the top and
 * bottom bars to y 0; pausing and exiting slide them 110 units out in opposite directions and
 * schedule active after Duration.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopAllPanel : UIBase {

    private RectTransform upBg;
    private RectTransform downBg;
    private Button hsBtn;
    private Button qcBtn;
    private Button wdBtn;
    private Button mjBtn;
    private Button jywBtn;
    private Button zhdBtn;
    private Button homeBtn;
    private Button jieshaoBtn;
    private Button myPropertyBtn;
    private RectTransform btnImageRect;

    private void Awake()
    {
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        downBg = transform.Find("DownButtonBg").GetComponent<RectTransform>();
        homeBtn = transform.Find("DownButtonBg/HomeBtn").GetComponent<Button>();
        jieshaoBtn = transform.Find("DownButtonBg/JieshaoBtn").GetComponent<Button>();
        myPropertyBtn = transform.Find("DownButtonBg/MyPropertyBtn").GetComponent<Button>();
        hsBtn = transform.Find("Scroll/Content/HSBtn").GetComponent<Button>();
        qcBtn = transform.Find("Scroll/Content/QCBtn").GetComponent<Button>();
        wdBtn = transform.Find("Scroll/Content/WDBtn").GetComponent<Button>();
        mjBtn = transform.Find("Scroll/Content/MJBtn").GetComponent<Button>();
        jywBtn = transform.Find("Scroll/Content/JYWBtn").GetComponent<Button>();
        zhdBtn = transform.Find("Scroll/Content/ZHDBtn").GetComponent<Button>();
        btnImageRect = transform.Find("DownButtonBg/Image").GetComponent<RectTransform>();
    }

    void Start()
    {
        // Starts a looping scale animation on the bottom bar's Image toward 0.7 on every axis,
        // with a last argument of 1. It is set up in Start, so it begins once rather than on each
        // OnEnter.
        GameTool.Rect_AnimScale_Circulation(btnImageRect,new Vector3(0.7f,0.7f,0.7f),1);
        // Listeners are added in Start, which Unity runs once per object, so each button gets one
        // handler even though the panel is entered many times.
        addListener();
    }

    void addListener()
    {
        hsBtn.onClick.AddListener(click_HSBtn);
        qcBtn.onClick.AddListener(click_QCBtn);
        wdBtn.onClick.AddListener(click_WDBtn);
        mjBtn.onClick.AddListener(click_MJBtn);
        jywBtn.onClick.AddListener(click_JYWBtn);
        zhdBtn.onClick.AddListener(click_ZHDBtn);
        homeBtn.onClick.AddListener(click_Home);
        jieshaoBtn.onClick.AddListener(click_JieshaoBtn);
        myPropertyBtn.onClick.AddListener(click_MyPropertyBtn);
    }

    void removeListener()
    {
        hsBtn.onClick.RemoveListener(click_HSBtn);
        qcBtn.onClick.RemoveListener(click_QCBtn);
        wdBtn.onClick.RemoveListener(click_WDBtn);
        mjBtn.onClick.RemoveListener(click_MJBtn);
        jywBtn.onClick.RemoveListener(click_JYWBtn);
        zhdBtn.onClick.RemoveListener(click_ZHDBtn);
        homeBtn.onClick.RemoveListener(click_Home);
        jieshaoBtn.onClick.RemoveListener(click_JieshaoBtn);
        myPropertyBtn.onClick.RemoveListener(click_MyPropertyBtn);
    }

    /// <summary>
    /// The bottom buttons open panel types whose names do not match the buttons: JieshaoBtn opens
    /// AuctionPanel and MyPropertyBtn opens JieshaoPanel, as the next two handlers show.
    /// </summary>
    private void click_Home()
    {
        ClickAnim(homeBtn);
        UIManager.Instance.PushPanel(UIPanelType.HomePanel);
    }

    private void click_JieshaoBtn()
    {
        ClickAnim(jieshaoBtn);
        UIManager.Instance.PushPanel(UIPanelType.AuctionPanel);
    }

    private void click_MyPropertyBtn()
    {
        ClickAnim(myPropertyBtn);
        UIManager.Instance.PushPanel(UIPanelType.JieshaoPanel);
    }

    void click_HSBtn()
    {
        ClickAnim(hsBtn);
        // The push comes before the dispatch, so ShopPanel has already been pushed when
        // E_SHOP_TYPE with menpai.暗器 is sent. The other five category handlers keep the same
        // order.
        UIManager.Instance.PushPanel(UIPanelType.ShopPanel);
        Dispatch(AreaCode.UI,UIEvent.E_SHOP_TYPE, menpai.暗器);
    }

    void click_QCBtn()
    {
        ClickAnim(qcBtn);
        UIManager.Instance.PushPanel(UIPanelType.ShopPanel);
        Dispatch(AreaCode.UI, UIEvent.E_SHOP_TYPE, menpai.轻功);
    }

    void click_WDBtn()
    {
        ClickAnim(wdBtn);
        UIManager.Instance.PushPanel(UIPanelType.ShopPanel);
        Dispatch(AreaCode.UI, UIEvent.E_SHOP_TYPE, menpai.武盾);
    }

    void click_MJBtn()
    {
        ClickAnim(mjBtn);
        UIManager.Instance.PushPanel(UIPanelType.ShopPanel);
        Dispatch(AreaCode.UI, UIEvent.E_SHOP_TYPE, menpai.密技);
    }

    void click_JYWBtn()
    {
        ClickAnim(jywBtn);
        UIManager.Instance.PushPanel(UIPanelType.ShopPanel);
        // The category handlers differ only in their button and menpai value. A new category needs
        // a field, a Find in Awake, an add in addListener and a matching remove in removeListener.
        Dispatch(AreaCode.UI,UIEvent.E_SHOP_TYPE,menpai.剑意无);
    }

    void click_ZHDBtn()
    {
        ClickAnim(zhdBtn);
        UIManager.Instance.PushPanel(UIPanelType.ShopPanel);
        Dispatch(AreaCode.UI, UIEvent.E_SHOP_TYPE, menpai.掌火刀);
    }
    /// <summary>
    /// 当界面执行进入动画时被调用
    /// </summary>
    public override void OnEnter()
    {
        playForward();
    }

    /// <summary>
    /// 当界面执行暂停动画时被调用
    /// </summary>
    public override void OnPause()
    {
        playBack();
    }

    /// <summary>
    /// 当界面执行继续动画时被调用
    /// </summary>
    public override void OnResume()
    {
        playForward();
    }

    /// <summary>
    /// 当界面执行退出动画时被调用
    /// </summary>
    public override void OnExit()
    {
        playBack();
    }

    private void playForward()
    {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
        // downBg rests at y 0 like upBg; playBack moves it down to y -110 while upBg moves up to y
        // 110.
        GameTool.Rect_AnimMove(downBg, new Vector3(0, 0, 0));
    }

    private void playBack()
    {
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
        GameTool.Rect_AnimMove(downBg, new Vector3(0, -110, 0));
        //等到完成动画再彻底退出
        Invoke("active", Duration);
    }
}
