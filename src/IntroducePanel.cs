/*
 * Runs the player info and assets screen. Awake looks up every widget by hierarchy path and binds
 * two UI events, Start clears the asset texts and hooks the buttons, and OnDestroy unhooks them.
 * Execute sends InTroduceInfo messages to setValue, which fills the name, level and avatar. It
 * sends MyPropertyInfo messages to setValueProper, which fills the asset figures and copies four
 * of them into the static PlayerInfoStatus.userinfo. Most buttons play ClickAnim and push another
 * panel through UIManager.Instance, while the stack callbacks slide the top and bottom bars in or
 * out.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

/// <summary>
/// Receives bound events through Execute and stack changes through the OnEnter, OnPause, OnResume
/// and OnExit overrides.
/// </summary>
public class IntroducePanel : UIBase
{
    #region 界面控件

    /// <summary>
    /// Glow transform that Update spins every frame.
    /// </summary>
    private Transform guang;
    private RectTransform upBg;                //上部分面板
    private RectTransform downBg;              //下部分面板
    /// <summary>
    /// Taken from the same LevelIcon object as levelImage, so the level badge is both the icon and
    /// the button that opens LevelPanel.
    /// </summary>
    private Button levleBtn;                 //等级按钮
    private Button homeBtn;                 //主页按钮
    /// <summary>
    /// Found at DownButtonBg/JieshaoBtn. It differs from AuctionBtn below only by letter case and
    /// opens AuctionPanel, whereas AuctionBtn opens MyAuctionCountInfoPanel.
    /// </summary>
    private Button auctionBtn;           //我要拍按钮
    private Button shopBtn;                 //商店按钮
    private Button myPropertyBtn;         //我的资产按钮
    private Button TongzhengChangeBtn;    //同证转换按钮

    private Button changeNameBtn;            //修改用户名按钮
    private Button myProBtn;                    //我的资产按钮
    private Button myMenpaiBtn;               //我的门派按钮
    private Button addZhenqiBtn;               //增加真气按钮
    private Button shareBtn;                    //分享好友按钮
    private Button exitBtn;                      //退出按钮

    private Text nickNameText;         //昵称

    private Text menpaiText;             //门派
    private Image headImage;               //头像
    private Text levelText;                  //等级
    private Image levelImage;            //等级图标

    /// <summary>
    /// Target of the looping scale animation started in Start.
    /// </summary>
    private RectTransform btnImageRect;      //按钮图像动画


    /// <summary>
    /// These two Texts are children of WESBtn and MWESBtn and show the values rounded in
    /// setValueProper.
    /// </summary>
    private Text WESText;                  //WES文本
    private Text MWESText;                 //MWES文本
    private Text LockneiliText;            //锁住的内力文本
    private Text LockzhenqiText;          //锁住的真气文本

    private Text UnLockneiliText;          //未锁住的内力文本
    private Text UnLockzhenqiText;        //未锁住的真气文本

    private Text neiliInfoText;               //内力信息
    private Text auctionGoodsText;           //拍卖商品信息文本
    private Text makiInfoText;                //真气信息

    /// <summary>
    /// Content-area auction button, distinct from auctionBtn in the bottom bar.
    /// </summary>
    private Button AuctionBtn;              //拍卖商品按钮
    private Button checkNeiliBtn;           //查看内力按钮
    private Button checkMakiBtn;            //查看真气按钮
    private Button WESBtn;                  //WES按钮
    private Button MWESBtn;                 //MWES按钮
    private Button UnlockneiliBtn;         //解锁内力按钮
    private Button UnlockzhenqiBtn;        //解锁真气按钮

    #endregion

    //绑定消息监听
    private void Awake()
    {
        // Binding in Awake means events can arrive before Start. Any asset text written that early
        // is blanked again by init.
        Bind(new int[] { UIEvent.InTroduceInfo, UIEvent.MyPropertyInfo });

        guang = transform.Find("MyInfoBg/Boy/GuangBg");
        // Every path must match the prefab hierarchy exactly. Find returns null on a mismatch, and
        // the chained GetComponent then throws a NullReferenceException that stops the rest of
        // Awake.
        nickNameText = transform.Find("MyInfoBg/PlayerInfoBg/Name").GetComponent<Text>();
        menpaiText = transform.Find("MyInfoBg/PlayerInfoBg/Menpai").GetComponent<Text>();
        headImage = transform.Find("MyInfoBg/PlayerInfoBg/playerHeadImage").GetComponent<Image>();
        levelText = transform.Find("MyInfoBg/PlayerInfoBg/LevelIcon/Text").GetComponent<Text>();
        levelImage = transform.Find("MyInfoBg/PlayerInfoBg/LevelIcon").GetComponent<Image>();
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        downBg = transform.Find("DownButtonBg").GetComponent<RectTransform>();
        homeBtn = transform.Find("DownButtonBg/HomeBtn").GetComponent<Button>();
        auctionBtn = transform.Find("DownButtonBg/JieshaoBtn").GetComponent<Button>();
        shopBtn = transform.Find("DownButtonBg/ShopBtn").GetComponent<Button>();
        myPropertyBtn = transform.Find("DownButtonBg/MyPropertyBtn").GetComponent<Button>();
        changeNameBtn = transform.Find("MyInfoBg/ChangeNameBtn").GetComponent<Button>();
        TongzhengChangeBtn = transform.Find("MyInfoBg/TongZhenChangeBtn").GetComponent<Button>();
        myProBtn = transform.Find("MyInfoBg/MyPropertyBtn").GetComponent<Button>();
        myMenpaiBtn = transform.Find("MyInfoBg/MyMenpaiBtn").GetComponent<Button>();
        addZhenqiBtn = transform.Find("MyInfoBg/AddZhenqiBtn").GetComponent<Button>();
        shareBtn = transform.Find("MyInfoBg/InviteBtn").GetComponent<Button>();
        exitBtn = transform.Find("MyInfoBg/ExitBtn").GetComponent<Button>();
        levleBtn = transform.Find("MyInfoBg/PlayerInfoBg/LevelIcon").GetComponent<Button>();
        btnImageRect = transform.Find("DownButtonBg/Image").GetComponent<RectTransform>();

        neiliInfoText = transform.Find("Bg/Content/propertyBg/NeiliBg/neiliInfo").GetComponent<Text>();
        checkNeiliBtn = transform.Find("Bg/Content/propertyBg/NeiliBg/checkNeiliBtn").GetComponent<Button>();
        makiInfoText = transform.Find("Bg/Content/propertyBg/MakiBg/makiInfo").GetComponent<Text>();
        checkMakiBtn = transform.Find("Bg/Content/propertyBg/MakiBg/checkMakiBtn").GetComponent<Button>();


        auctionGoodsText = transform.Find("Bg/Content/propertyBg/AuctionBg/AuctionInfo").GetComponent<Text>();
        AuctionBtn = transform.Find("Bg/Content/propertyBg/AuctionBg/AuctionBtn").GetComponent<Button>();

        WESText = transform.Find("Bg/Content/propertyBg/WESBtn/Text").GetComponent<Text>();
        MWESText = transform.Find("Bg/Content/propertyBg/MWESBtn/Text").GetComponent<Text>();
        LockneiliText = transform.Find("Bg/Content/propertyBg/Lockneili/Text").GetComponent<Text>();
        LockzhenqiText = transform.Find("Bg/Content/propertyBg/LockZhenqi/Text").GetComponent<Text>();
        UnLockneiliText = transform.Find("Bg/Content/propertyBg/UnLockneili/Text").GetComponent<Text>();
        UnLockzhenqiText = transform.Find("Bg/Content/propertyBg/UnLockZhenqi/Text").GetComponent<Text>();
        WESBtn = transform.Find("Bg/Content/propertyBg/WESBtn").GetComponent<Button>();
        MWESBtn = transform.Find("Bg/Content/propertyBg/MWESBtn").GetComponent<Button>();
        UnlockneiliBtn = transform.Find("Bg/Content/propertyBg/UnLockneili").GetComponent<Button>();
        UnlockzhenqiBtn = transform.Find("Bg/Content/propertyBg/UnLockZhenqi").GetComponent<Button>();
    }

    private void Start()
    {
        //按钮图像动画
        GameTool.Rect_AnimScale_Circulation(btnImageRect, new Vector3(0.7f, 0.7f, 0.7f), 1);

        // Runs after all Awake lookups, so the listeners attach to buttons that have already been
        // found.
        init();
    }

    private void Update()
    {
        // A negative z angle turns the glow clockwise. Scaling by Time.deltaTime keeps the speed
        // at 20 degrees per second whatever the frame rate, e.g. frames totalling 0.5 s add up to
        // -10 degrees.
        guang.Rotate(0, 0, -20 * Time.deltaTime);

        // Only the first touch is checked, and only in its Moved phase. A still finger, a lift or
        // no touch at all falls to the else branch.
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            // Because this runs every frame while the object is active, the top bar's target is
            // re-sent continuously: y 0 while dragging, y 110 otherwise. This also replaces any
            // upBg target set by playForward or playBack.
            GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
        }
        else
        {
            GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
        }
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.InTroduceInfo:
                // The as cast yields null for a message that is not a UserInfo, and setValue then
                // throws on its first field read.
                setValue(message as UserInfo);
                break;

            case UIEvent.MyPropertyInfo:
                setValueProper(message as UserInfo);
                break;

            default:
                break;
        }
    }

    private void setValue(UserInfo info)
    {
        nickNameText.text = info.Name;
        levelText.text = info.LevelStr;
        levelText.text = info.LevelStr;
        // The sprite path is built from the level number, e.g. Level 3 loads UI/Icon/_3 from a
        // Resources folder. A missing asset gives null, and a null overrideSprite makes the Image
        // show its own sprite.
        levelImage.overrideSprite = Resources.Load("UI/Icon/_" + info.Level, typeof(Sprite)) as Sprite;

        // Only "man" and "women" change the avatar, each loading UI/Gender/ plus that string. Any
        // other Gender value leaves the previous avatar in place.
        if (info.Gender == "man")
        {
            headImage.overrideSprite = Resources.Load("UI/Gender/" + info.Gender, typeof(Sprite)) as Sprite;
        }
        else if (info.Gender == "women")
        {
            headImage.overrideSprite = Resources.Load("UI/Gender/" + info.Gender, typeof(Sprite)) as Sprite;
        }
    }

    private void setValueProper(UserInfo info)
    {
        // The names cross over here: MakiValue goes to the neili text and ZhenqiValue goes to the
        // maki text.
        neiliInfoText.text = info.MakiValue;
        makiInfoText.text = info.ZhenqiValue;
        // The Lock texts show the Suo-prefixed counts, and the UnLock texts show the plain Zhenqi
        // and Gameneili counts.
        LockneiliText.text = info.Suogameneili.ToString();
        LockzhenqiText.text = info.Suozhenqi.ToString();
        UnLockzhenqiText.text = info.Zhenqi.ToString();
        UnLockneiliText.text = info.Gameneili.ToString();
        auctionGoodsText.text = info.AuctionGoodsCount;
        menpaiText.text = info.JiedianName;
        // float.Parse throws on a null or non-numeric Wes or Mwes; it reads the server's dot
        // decimals whatever the device's region. The value is rounded to 4 places, e.g.
        // "12.3456789" shows as 12.3457.
        WESText.text = Math.Round(float.Parse(info.Wes, CultureInfo.InvariantCulture),4) + "";
        MWESText.text = Math.Round(float.Parse(info.Mwes, CultureInfo.InvariantCulture),4) + "";

        // These writes come after both parses. A bad Wes or Mwes therefore leaves these four
        // shared fields as they were, though the texts above are already updated. The raw strings
        // are stored, not the rounded display values.
        PlayerInfoStatus.userinfo.Wes = info.Wes;
        PlayerInfoStatus.userinfo.Mwes = info.Mwes;
        PlayerInfoStatus.userinfo.Zhenqi = info.Zhenqi;
        PlayerInfoStatus.userinfo.Gameneili = info.Gameneili;
    }

    private void OnEnable()
    {

    }

    private void init()
    {
        // Listeners are added here rather than in Awake, so the buttons respond only after Start
        // has run.
        addListener();
        // Assigning null blanks each Text until a MyPropertyInfo message fills it.
        neiliInfoText.text = null;
        makiInfoText.text = null;
        WESText.text = null;
        MWESText.text = null;
        LockneiliText.text = null;
        LockzhenqiText.text = null;
        UnLockneiliText.text = null;
        UnLockzhenqiText.text = null;
    }

    //OnDestroy回调方法
    private void OnDestroy()
    {
        // Mirrors addListener. Each removal uses the same method group on this instance, so it
        // matches the delegate that was added.
        removeListener();
    }

    //添加监听器
    private void addListener()
    {
        // Each listed button gets one handler. Running this twice would make each click fire
        // twice, so it is reached only through init from Start.
        homeBtn.onClick.AddListener(click_Home);
        auctionBtn.onClick.AddListener(click_AuctionBtn);
        shopBtn.onClick.AddListener(click_ShopBtn);
        AuctionBtn.onClick.AddListener(click_Auction2Btn);
        WESBtn.onClick.AddListener(click_WESBtn);
        MWESBtn.onClick.AddListener(click_MWESBtn);
        UnlockneiliBtn.onClick.AddListener(click_unlockneiliBtn);
        UnlockzhenqiBtn.onClick.AddListener(click_unlockzhenqiBtn);
        changeNameBtn.onClick.AddListener(click_changenameBtn);
        myProBtn.onClick.AddListener(click_MyProBtn);
        myMenpaiBtn.onClick.AddListener(click_MyMenpaiBtn);
        addZhenqiBtn.onClick.AddListener(click_AddZhenqiBtn);
        shareBtn.onClick.AddListener(click_inviteBtn);
        TongzhengChangeBtn.onClick.AddListener(click_Tongzhenchange);
        exitBtn.onClick.AddListener(click_ExitBtn);
        levleBtn.onClick.AddListener(click_LevelBtn);
    }

    //移除监听器
    private void removeListener()
    {
        homeBtn.onClick.RemoveListener(click_Home);
        auctionBtn.onClick.RemoveListener(click_AuctionBtn);
        shopBtn.onClick.RemoveListener(click_ShopBtn);
        AuctionBtn.onClick.RemoveListener(click_Auction2Btn);
        WESBtn.onClick.RemoveListener(click_WESBtn);
        MWESBtn.onClick.RemoveListener(click_MWESBtn);
        UnlockneiliBtn.onClick.RemoveListener(click_unlockneiliBtn);
        UnlockzhenqiBtn.onClick.RemoveListener(click_unlockzhenqiBtn);
        changeNameBtn.onClick.RemoveListener(click_changenameBtn);
        myProBtn.onClick.RemoveListener(click_MyProBtn);
        myMenpaiBtn.onClick.RemoveListener(click_MyMenpaiBtn);
        addZhenqiBtn.onClick.RemoveListener(click_AddZhenqiBtn);
        shareBtn.onClick.RemoveListener(click_inviteBtn);
        TongzhengChangeBtn.onClick.RemoveListener(click_Tongzhenchange);
        exitBtn.onClick.RemoveListener(click_ExitBtn);
        levleBtn.onClick.RemoveListener(click_LevelBtn);
    }

    //进入界面回调方法
    public override void OnEnter()
    {
        // OnEnter and OnResume both slide the panel in, while OnPause and OnExit both slide it
        // out, so pausing and exiting look the same.
        playForward();
    }
    //暂停界面回调方法
    public override void OnPause()
    {
        playBack();
    }
    //继续界面回调方法
    public override void OnResume()
    {
        playForward();
    }
    //退出界面回调方法
    public override void OnExit()
    {
        playBack();
    }

    //在线等级按钮点击
    private void click_LevelBtn()
    {
        ClickAnim(levleBtn);
        UIManager.Instance.PushPanel(UIPanelType.LevelPanel);
    }

    //退出按钮
    private void click_ExitBtn()
    {
        ClickAnim(exitBtn);
        // A full garbage collection runs before the logout event is sent to the WWW area with no
        // payload.
        GC.Collect();
        Dispatch(AreaCode.WWW, WWWEvent.ExitLogin, null);
    }
    
    //竞拍商品按钮
    private void click_AuctionBtn()
    {
        ClickAnim(auctionBtn);
        UIManager.Instance.PushPanel(UIPanelType.AuctionPanel);      
    }
    
    //同证兑现按钮
    private void click_Tongzhenchange()
    {
        ClickAnim(TongzhengChangeBtn);
        UIManager.Instance.PushPanel(UIPanelType.TongZhengChangePanel);       

    }

    //分享好友按钮
    private void click_inviteBtn()
    {
        ClickAnim(shareBtn);
        UIManager.Instance.PushPanel(UIPanelType.InviteFriendPanel);      
    }

    //我的门派按钮
    private void click_MyMenpaiBtn()
    {
        ClickAnim(myMenpaiBtn);
        UIManager.Instance.PushPanel(UIPanelType.MyMenpaiPanel);
    }

    //增加真气按钮
    private void click_AddZhenqiBtn()
    {
        ClickAnim(addZhenqiBtn);
        UIManager.Instance.PushPanel(UIPanelType.TaskPanel);     
    }

    //WES按钮
    private void click_WESBtn()
    {
        ClickAnim(WESBtn);
        UIManager.Instance.PushPanel(UIPanelType.WESPanel);
    }

    //MWES按钮
    private void click_MWESBtn()
    {
        ClickAnim(MWESBtn);
        UIManager.Instance.PushPanel(UIPanelType.MWESPanel);       
    }

    //解锁内力按钮
    private void click_unlockneiliBtn()
    {
        ClickAnim(UnlockneiliBtn);
        UIManager.Instance.PushPanel(UIPanelType.NeiliChangeWESPanel);
    }

    //解锁真气按钮
    private void click_unlockzhenqiBtn()
    {
        ClickAnim(UnlockzhenqiBtn);
        UIManager.Instance.PushPanel(UIPanelType.ZhenqiChangeWESPanel);    
    }

    //拍卖按钮
    private void click_Auction2Btn()
    {
        ClickAnim(AuctionBtn);
        UIManager.Instance.PushPanel(UIPanelType.MyAuctionCountInfoPanel);
    }

    //做任务按钮
    private void click_TaskBtn()
    {
        // Animates addZhenqiBtn and opens TaskPanel, exactly as click_AddZhenqiBtn does.
        ClickAnim(addZhenqiBtn);
        UIManager.Instance.PushPanel(UIPanelType.TaskPanel);    
    }

    //首页按钮
    private void click_Home()
    {
        ClickAnim(homeBtn);
        UIManager.Instance.PushPanel(UIPanelType.HomePanel);
    }

    //商城按钮
    private void click_ShopBtn()
    {
        ClickAnim(shopBtn);
        UIManager.Instance.PushPanel(UIPanelType.ShopAllPanel);
    }

    //我的资产按钮
    private void click_MyPropertyBtn()
    {
        ClickAnim(myPropertyBtn);
        // Pushes JieshaoPanel, not MyPropertyPanel.
        UIManager.Instance.PushPanel(UIPanelType.JieshaoPanel);

    }

    //修改姓名按钮
    private void click_changenameBtn()
    {
        ClickAnim(changeNameBtn);
        UIManager.Instance.PushPanel(UIPanelType.ChangeNamePanel);
    }

    //我的资产按钮
    private void click_MyProBtn()
    {
        ClickAnim(myProBtn);
        UIManager.Instance.PushPanel(UIPanelType.MyPropertyPanel);        
    }

    //我的资产按钮
    private void click_MyProperty()
    {
        // Same button and target panel as click_MyProBtn.
        ClickAnim(myProBtn);
        UIManager.Instance.PushPanel(UIPanelType.MyPropertyPanel);
    }

    //界面播放动画
    private void playForward()
    {
        // The object is activated before the bars are given their y 0 targets, so the slide-in
        // runs on a visible panel.
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
        GameTool.Rect_AnimMove(downBg, new Vector3(0, 0, 0));
    }

    //界面返回动画
    private void playBack()
    {
        // Invoke schedules the method named active to run after Duration seconds, leaving the bars
        // time to move first. The top bar targets y 110 and the bottom bar y -110, so they leave
        // in opposite directions.
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
        GameTool.Rect_AnimMove(downBg, new Vector3(0, -110, 0));
    } 
    
}
