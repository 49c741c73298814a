/*
 * Drives the hall screen: Awake caches the widgets by child path, Start wires the button clicks,
 * and a ShowHallInfo event carrying a ReceiveHallModel fills in the nickname, neili value and
 * gender portrait. Enabling or resuming the panel, or receiving JoinHall, sends an EnterHall
 * request, and the back button sends ExitHall. These requests and the combat record request go to
 * the NET area as JSON built from the LocalId saved in PlayerPrefs. Most other buttons push
 * another panel through UIManager, while the message and friend buttons only play the click
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;


public class ChangeFightRoomPanel : UIBase
{
    RectTransform upBg;

    Button messageBtn;
    Button friendBtn;
    Button backBtn;

    Button createRoomBtn, joinRoomBtn, fastMatchingBtn, combatGainsBtn, playMethodBtn, payBtn;

    Text nickName, neiliValue;

    Image headBg;

    void Awake()
    {
        // CloseHall is bound but has no case in Execute, so it reaches default and does nothing.
        Bind(UIEvent.ShowHallInfo, UIEvent.CloseHall, UIEvent.JoinHall);
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        messageBtn = transform.Find("UpBg/MessageBtn").GetComponent<Button>();
        friendBtn = transform.Find("UpBg/FriendBtn").GetComponent<Button>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();

        createRoomBtn = transform.Find("CreateRoomBtn").GetComponent<Button>();
        joinRoomBtn = transform.Find("JoinRoomBtn").GetComponent<Button>();
        fastMatchingBtn = transform.Find("FastMatchingBtn").GetComponent<Button>();
        combatGainsBtn = transform.Find("UserInfo/CombatGainsBtn").GetComponent<Button>();
        playMethodBtn = transform.Find("UserInfo/PlayMethodBtn").GetComponent<Button>();
        payBtn = transform.Find("PayBtn").GetComponent<Button>();

        nickName = transform.Find("UserInfo/bg/NickName").GetComponent<Text>();
        neiliValue = transform.Find("UserInfo/bg/NeiliValue").GetComponent<Text>();

        headBg = transform.Find("UserInfo/Image").GetComponent<Image>();
    }
    void Start()
    {
        addListener();
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.ShowHallInfo:
                // The cast throws InvalidCastException if the message is anything other than a
                // ReceiveHallModel.
                setHallInfo((ReceiveHallModel)message);
                break;
            case UIEvent.JoinHall:
                enterHall();
                break;
            default:
                break;
        }

    }

    void OnEnable()
    {
        // OnEnable and OnResume both call enterHall, so every showing or return of the panel asks
        // for fresh hall data.
        enterHall();
    }

    void exitHall()
    {
        //发送离开房间请求
        HallMessageCode hallCode = new HallMessageCode(FightEvent.ExitHall, PlayerPrefs.GetInt("LocalId").ToString());
        // PlayerPrefs.GetInt returns 0 for a missing key, so without a saved LocalId the user id
        // sent is "0".
        string json = JsonMapper.ToJson(hallCode);

        // The NET area gets event code 0; the request is identified only by the FightEvent inside the
        // JSON.
        Dispatch(AreaCode.NET, MsgEventCode.NET_MSG_Event, json);
    }
    void enterHall()
    {
        //发送获取房间信息请求
        HallMessageCode hallCode = new HallMessageCode(FightEvent.EnterHall, PlayerPrefs.GetInt("LocalId").ToString());
        string json = JsonMapper.ToJson(hallCode);

        Dispatch(AreaCode.NET, MsgEventCode.NET_MSG_Event, json);
    }

    //添加监听
    void addListener()
    {
        createRoomBtn.onClick.AddListener(click_CreateRoomBtn);
        joinRoomBtn.onClick.AddListener(click_JoinRoomBtn);
        fastMatchingBtn.onClick.AddListener(click_FastMatchingBtn);
        combatGainsBtn.onClick.AddListener(click_CombatGainsBtn);
        playMethodBtn.onClick.AddListener(click_PlayMethodBtn);

        messageBtn.onClick.AddListener(click_MessageBtn);
        friendBtn.onClick.AddListener(click_FriendBtn);
        backBtn.onClick.AddListener(click_BackBtn);

        payBtn.onClick.AddListener(click_PayBtn);
    }
    //移除监听
    void removeListener()
    {
        createRoomBtn.onClick.RemoveListener(click_CreateRoomBtn);
        joinRoomBtn.onClick.RemoveListener(click_JoinRoomBtn);
        fastMatchingBtn.onClick.RemoveListener(click_FastMatchingBtn);
        combatGainsBtn.onClick.RemoveListener(click_CombatGainsBtn);
        playMethodBtn.onClick.RemoveListener(click_PlayMethodBtn);

        messageBtn.onClick.RemoveListener(click_MessageBtn);
        friendBtn.onClick.RemoveListener(click_FriendBtn);
        backBtn.onClick.RemoveListener(click_BackBtn);

        payBtn.onClick.RemoveListener(click_PayBtn);
    }

    //进入动画
    public override void OnEnter()
    {
        playForward();
    }
    //休眠动画
    public override void OnPause()
    {
    }
    //恢复动画
    public override void OnResume()
    {
        // OnPause has an empty body, so the panel stays active beneath a pushed panel, and
        // resuming only re-requests the hall info.
        enterHall();
    }
    //退出动画
    public override void OnExit()
    {
        playBack();
    }

    void playForward()
    {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0f, 0f, 0f));
    }

    void playBack()
    {
        // Invoke calls the method named active after Duration seconds, while the top bar slides up
        // to y 100.
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0f, 100f, 0f));
    }
    void setHallInfo(ReceiveHallModel model)
    {
        nickName.text = "昵称：" + model.data.nickname;
        neiliValue.text = "内力值：" + model.data.game_neili.ToString();
        // Looks in Resources/UI/Gender/ for a sprite named after sex; if none is found the result
        // is null, and the Image falls back to its base sprite.
        headBg.overrideSprite = Resources.Load("UI/Gender/" + model.data.sex, typeof(Sprite)) as Sprite;
    }

    void click_BackBtn()
    {
        ClickAnim(backBtn);

        // The exit request goes out and the slide-out starts before AuctionPanel is pushed.
        exitHall();
        playBack();
        UIManager.Instance.PushPanel(UIPanelType.AuctionPanel);
    }
    void click_MessageBtn()
    {
        ClickAnim(messageBtn);
    }
    void click_FriendBtn()
    {
        ClickAnim(friendBtn);
    }
    void click_CreateRoomBtn()
    {
        ClickAnim(createRoomBtn);

        UIManager.Instance.PushPanel(UIPanelType.CreateRoomPanel);
    }
    void click_JoinRoomBtn()
    {
        ClickAnim(joinRoomBtn);

        UIManager.Instance.PushPanel(UIPanelType.AddRoomPanel);
    }
    void click_FastMatchingBtn()
    {
        ClickAnim(fastMatchingBtn);

        UIManager.Instance.PushPanel(UIPanelType.FastMatchingRoomPanel);
    }
    void click_PayBtn()
    {
        ClickAnim(payBtn);

        UIManager.Instance.PushPanel(UIPanelType.InWESPanel);
    }
    void click_CombatGainsBtn()
    {
        ClickAnim(combatGainsBtn);

        //发送查看战绩
        MyCombatResultCode hallCode = new MyCombatResultCode(FightEvent.MyResult, PlayerPrefs.GetInt("LocalId").ToString());
        // Unlike most buttons it pushes no panel; it only sends MyResult with the LocalId.
        string json = JsonMapper.ToJson(hallCode);

        Dispatch(AreaCode.NET, MsgEventCode.NET_MSG_Event, json);
    }
    void click_PlayMethodBtn()
    {
        ClickAnim(playMethodBtn);

        UIManager.Instance.PushPanel(UIPanelType.GuizePanel);
        Dispatch(AreaCode.UI, UIEvent.ShowGuize, 1);
    }
}
