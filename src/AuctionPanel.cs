/*
 * A hub panel with a bottom navigation bar and entry tiles that open other panels, rule pages, a
 * web view or Android activity methods. It handles two events: EventTypes.UserCode.Info shows the
 * user's MakiValue, and EventTypes.UserCode.EnterRoom starts the network connection and pushes the
 * fight-room panel. The PK tile requests user info at most once per activation, guarded by
 * isInitInfo. While a touch is held the top bar slides up out of view, and it returns when the
 * touch ends.
 */
using UnityEngine;
using UnityEngine.UI;
public class AuctionPanel : UIBase
{
    /// <summary>
    /// Set when the PK tile asks for user info and cleared on EnterRoom or disable, so repeated
    /// taps in between send only one request.
    /// </summary>
    private bool isInitInfo;
    private RectTransform upBg;
    private Text neiliText;
    private RectTransform downBg;
    private Button homeBtn;
    private Button shopBtn;
    private Button myPropertyBtn;
    private Button worldBtn;
    private Button xfwBtn;
    private RectTransform btnImageRect;
    private Button auctionBtn;
    private Button auctionGuizeBtn;
    private Button pkBtn;
    private Button pkGuizeBtn;
    private Button worldGuizeBtn;
    private Button baofaBtn;
    private Button baofaGuizeBtn;
    private Button WangzheBtn;
    private Button ChijiBtn;
    private void Awake()
    {
        Bind(new int[] {EventTypes.UserCode.Info, EventTypes.UserCode.EnterRoom});
        neiliText = transform.Find("Bg/Content/NeiliValue/NeiliText").GetComponent<Text>();
        btnImageRect = transform.Find("DownButtonBg/Image").GetComponent<RectTransform>();
        homeBtn = transform.Find("DownButtonBg/HomeBtn").GetComponent<Button>();
        shopBtn = transform.Find("DownButtonBg/ShopBtn").GetComponent<Button>();
        myPropertyBtn = transform.Find("DownButtonBg/MyPropertyBtn").GetComponent<Button>();
        worldBtn = transform.Find("Bg/Content/WorldBg/WorldBtn").GetComponent<Button>();
        xfwBtn = transform.Find("Bg/Content/XFWBg/AuctionBtn").GetComponent<Button>();
        downBg = transform.Find("DownButtonBg").GetComponent<RectTransform>();
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        auctionBtn = transform.Find("Bg/Content/NeiliBg/AuctionBtn").GetComponent<Button>();
        auctionGuizeBtn = transform.Find("Bg/Content/NeiliBg/GuizeBtn").GetComponent<Button>();
        pkBtn = transform.Find("Bg/Content/PkBg/PkBtn").GetComponent<Button>();
        pkGuizeBtn = transform.Find("Bg/Content/PkBg/GuizeBtn").GetComponent<Button>();
        worldGuizeBtn = transform.Find("Bg/Content/WorldBg/GuizeBtn").GetComponent<Button>();
        baofaBtn = transform.Find("Bg/Content/BaofaBg/AuctionBtn").GetComponent<Button>();
        baofaGuizeBtn = transform.Find("Bg/Content/BaofaBg/GuizeBtn").GetComponent<Button>();
        WangzheBtn = transform.Find("Bg/Content/WangzheBg").GetComponent<Button>();
        ChijiBtn = transform.Find("Bg/Content/ChijiBg").GetComponent<Button>();
    }

    void Start()
    {
        // Starts a repeating scale animation toward 0.7 on the DownButtonBg/Image rect.
        GameTool.Rect_AnimScale_Circulation(btnImageRect, new Vector3(0.7f, 0.7f, 0.7f), 1);
        addListener();
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case EventTypes.UserCode.Info:
                neiliText.text = (message as UserInfo).MakiValue;
                break;
            case EventTypes.UserCode.EnterRoom:
                // The connection is started before the fight-room panel is pushed, and then this
                // panel slides out.
                NetManager.Instance.StartConect();
                UIManager.Instance.PushPanel(UIPanelType.ChangeFightRoomPanel);
                playBack();
                isInitInfo = false;
                break;
        }
    }

    private void addListener()
    {
        homeBtn.onClick.AddListener(click_Home);
        shopBtn.onClick.AddListener(click_ShopBtn);
        myPropertyBtn.onClick.AddListener(click_MyPropertyBtn);
        worldBtn.onClick.AddListener(click_WorldBtn);
        xfwBtn.onClick.AddListener(click_xfwBtn);
        worldGuizeBtn.onClick.AddListener(click_WorldGuizeBtn);
        auctionBtn.onClick.AddListener(click_AuctionBtn);
        auctionGuizeBtn.onClick.AddListener(click_AuctionGuizeBtn);
        pkBtn.onClick.AddListener(click_PkBtn);
        pkGuizeBtn.onClick.AddListener(click_PkGuizeBtn);
        baofaBtn.onClick.AddListener(click_BaofaBtn);
        baofaGuizeBtn.onClick.AddListener(clcik_BaofaGuizeBtn);
        WangzheBtn.onClick.AddListener(click_WangzheBtn);
        ChijiBtn.onClick.AddListener(click_ChijiBtn);
    }

    private void removeListener()
    {
        homeBtn.onClick.RemoveListener(click_Home);
        shopBtn.onClick.RemoveListener(click_ShopBtn);
        myPropertyBtn.onClick.RemoveListener(click_MyPropertyBtn);
        worldBtn.onClick.RemoveListener(click_WorldBtn);
        xfwBtn.onClick.RemoveListener(click_xfwBtn);
        worldGuizeBtn.onClick.RemoveListener(click_WorldGuizeBtn);
        auctionBtn.onClick.RemoveListener(click_AuctionBtn);
        auctionGuizeBtn.onClick.RemoveListener(click_AuctionGuizeBtn);
        pkBtn.onClick.RemoveListener(click_PkBtn);
        pkGuizeBtn.onClick.RemoveListener(click_PkGuizeBtn);
        baofaBtn.onClick.RemoveListener(click_BaofaBtn);
        baofaGuizeBtn.onClick.RemoveListener(clcik_BaofaGuizeBtn);
    }

    private void Update()
    {
        // With no touches nothing moves, so the bar keeps whatever position it last had.
        if (Input.touchCount == 0)
        {
            return;
        }
        // Only the first touch is checked: every phase other than Ended, such as Began, Moved or
        // Stationary, moves the top bar to y 110 each frame, and Ended brings it back to 0.
        if (Input.GetTouch(0).phase == TouchPhase.Ended)
        {
            GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
        }
        else
        {
            GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
        }
    }

    private void click_WangzheBtn()
    {
        // Gets the current Android activity through the Unity player class and calls its OpenWang
        // method; both Java handles are then disposed to release their references.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("OpenWang");
        jo.Dispose();
        jc.Dispose();
    }
    private void click_ChijiBtn()
    {
        // Same pattern as the Wangzhe tile, calling OpenChi instead.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("OpenChi");
        jo.Dispose();
        jc.Dispose();
    }
    private void click_BaofaBtn()
    {
        ClickAnim(baofaBtn);
		UIManager.Instance.PushPanel(UIPanelType.NeiliBrokeOutPanel);
    }

    private void clcik_BaofaGuizeBtn()
    {
        ClickAnim(baofaGuizeBtn);
        // Each rules button pushes GuizePanel first and then dispatches ShowGuize with the page
        // index.
        UIManager.Instance.PushPanel(UIPanelType.GuizePanel);
        // ShowGuize picks the rules page: 0 auction, 1 PK, 2 world, 3 baofa.
        Dispatch(AreaCode.UI, UIEvent.ShowGuize, 3);
    }


    private void click_WorldBtn()
    {
        ClickAnim(worldBtn);
        UIManager.Instance.PushPanel(UIPanelType.ShopWebPanel);
        // The web panel receives its URL through UIEvent.WorldUrl, with the stored token appended
        // as the last path segment.
        Dispatch(AreaCode.UI, UIEvent.WorldUrl, "https://api.shop.example/wap.php/Worldcup/worldIndex/token/" + PlayerPrefs.GetString("LocalToken"));
        playBack();
    }
    private void click_xfwBtn()
    {
        ClickAnim(xfwBtn);
        UIManager.Instance.PushPanel(UIPanelType.IntoXFoundPanel);
    }
    private void click_WorldGuizeBtn()
    {
        ClickAnim(worldGuizeBtn);
        UIManager.Instance.PushPanel(UIPanelType.GuizePanel);
        Dispatch(AreaCode.UI, UIEvent.ShowGuize, 2);

    }

    private void click_Home()
    {
        ClickAnim(homeBtn);
        UIManager.Instance.PushPanel(UIPanelType.HomePanel);
        // Home, shop, property, world and auction push their panel and then slide this one out
        // with playBack.
        playBack();
    }

    private void click_ShopBtn()
    {
        ClickAnim(shopBtn);
        UIManager.Instance.PushPanel(UIPanelType.ShopAllPanel);
        playBack();
    }

    private void click_MyPropertyBtn()
    {
        ClickAnim(myPropertyBtn);
        UIManager.Instance.PushPanel(UIPanelType.JieshaoPanel);
        playBack();
    }

    private void click_AuctionBtn()
    {
        ClickAnim(auctionBtn);
        UIManager.Instance.PushPanel(UIPanelType.NeiliAuctionPanel);
        playBack();
    }

    private void click_AuctionGuizeBtn()
    {
        ClickAnim(auctionGuizeBtn);
        UIManager.Instance.PushPanel(UIPanelType.GuizePanel);
        Dispatch(AreaCode.UI, UIEvent.ShowGuize, 0);
    }

    private void click_PkBtn()
    {
        ClickAnim(pkBtn);
        // This tile opens no panel itself; only the EnterRoom handler above pushes the fight-room
        // panel.
        if (!isInitInfo)
        {
            isInitInfo = true;
            // The Info code is sent to the WWW area with no payload, while this panel's Execute
            // handles Info carrying a UserInfo.
            Dispatch(AreaCode.WWW, EventTypes.UserCode.Info, null);
        }
    }

    private void click_PkGuizeBtn()
    {
        ClickAnim(pkGuizeBtn);
        UIManager.Instance.PushPanel(UIPanelType.GuizePanel);
        Dispatch(AreaCode.UI, UIEvent.ShowGuize, 1);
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

    /// <summary>
    /// Slides both bars into view; playBack moves the top bar up 110 and the bottom bar down 110
    /// and calls active after Duration.
    /// </summary>
    private void playForward()
    {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
        GameTool.Rect_AnimMove(downBg, new Vector3(0, 0, 0));
    }

    private void playBack()
    {
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
        GameTool.Rect_AnimMove(downBg, new Vector3(0, -110, 0));
    }

    private void OnDisable()
    {
        // Clearing the flag here lets the PK tile send a fresh info request the next time the
        // panel is shown.
        isInitInfo = false;
    }
}
