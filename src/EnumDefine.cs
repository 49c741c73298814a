/// <summary>
/// UI面板类型
/// </summary>
public enum UIPanelType
{
    /// <summary>
    /// Members carry no explicit values, so each takes its position from zero: LoginPanel is 0 and
    /// each later name is one more, so inserting a member shifts the number of every member after
    /// it.
    /// </summary>
    LoginPanel,    
    ShopPanel,
    SetPanel,
    MyPropertyPanel,
    JieshaoPanel,
    HomePanel,
    TaskPanel,
    MakiNumPanel,
    LiangongfangPanel,
    InviteFriendPanel,
    ShopWebPanel,
    RealNamePanel,
    MyMijiPanel,
    CreateCharacterPanel,
    NeiliAuctionPanel,
    AuctionInfoPanel,
    MyMenpaiPanel,
    ChangeMenpaiPanel,
    RankPanel,
    ShouyiInfoPanel,
    MyAuctionCountInfoPanel,
    CloseGamePanel,
    XiulianJinduPanel,
    LevelPanel,
    ShopAllPanel,
    LoadPanel,
    SharePanel,
    ShippingInfoPanel,
    ChangeNamePanel,
    ChangeFightRoomPanel,
    PayPanel,
    FightPanel,
    AddRoomPanel,
    CreateRoomPanel,
    FastMatchingRoomPanel,
    GameOverPanel,
    CombatPanel,
    PlayerInfoPanel,
    KickedOutPanel,
    SystemMsgPanel,
    FriendsPanel,
    GetResultPanel,
    AuctionPanel,
    DisConnectedPanel,
    DissolvePanel,
    GuizePanel,
    NeiliBrokeOutPanel,
    DetailPanel,
    PurChaseHistoryPanel,
    RandNumPanel,
    DeliverGoodsPanel,
    ShowNumsPanel,
    DuihuanQuanPanel,
    PlayerInfoTestPanel,
    ChangeXFPanel,
    kefuUIPanel,
    IntoXFoundPanel,
    ChangeZhenqiPanel,
    ReInPanel,
    ReInNeiliPanel,
    WESPanel,
    MWESPanel,
    ZhenqiChangeWESPanel,
    NeiliChangeWESPanel,
    InWESPanel,
    OutWESPanel,
    InMWESPanel,
    TongZhengChangePanel,
    CodePanel,
    ShopItemPanel,
    ForgetPassPanel,
    LeavePanel,
    AddAdressPanel,
    RecordPanel,
    InputPassPanel,
    NeiliListPanel,
    MyMijiRecordPanel,
    GetAddressList,
    TakeOverAddressPanel,
    NeiliChangeListPanel,
    /// <summary>
    /// Pushed onto the UI stack by the zhenqi exchange panel's detail button to show the zhenqi
    /// record list.
    /// </summary>
    zhenqiChangeListPanel,
    NewsPanel,
    FeeRecordPanel
}

/// <summary>
/// 门派枚举
/// </summary>
public enum menpai
{
    /// <summary>
    /// Values are explicit. Keep each existing number when adding members.
    /// </summary>
    道具 = 0,
    武当 = 1,
    华山派 = 2,
    暗器 = 3,
    轻功 = 4,
    锦衣卫 = 5,
    明教 = 6,
    青城派 = 7,
    武盾 = 8,
    密技 = 9,
    剑意无 = 10,
    掌火刀 = 11,
}

/// <summary>
/// 门派宗派
/// </summary>
public enum MenpaiType
{
    /// <summary>
    /// Values are explicit, so reordering these names leaves their numbers unchanged.
    /// </summary>
    Mentu = 0,
    MenpaiNo = 1,
    MenpaiYes = 2
}

/// <summary>
/// 门派秘籍类型
/// </summary>
public enum MenpaiMijiType
{
    /// <summary>
    /// Each letter is one type, numbered explicitly from 0 to 4, and its trailing comment names it.
    /// </summary>
    H = 0,//火
    J = 1,//金
    Q = 2,//气
    M = 3,//木
    W = 4,//无
}

/// <summary>
/// 门派图标类型
/// </summary>
public enum MenpaiImageType
{
    /// <summary>
    /// Values are implicit from 0, and each letter comes as an M and W pair: HM is 0, HW is 1, and
    /// so on through MW at 7. The last pair is listed W first, so WW is 8 and WM is 9.
    /// </summary>
    HM,//汉魔
    HW,//汉武
    JM,
    JW,
    QM,
    QW,
    MM,
    MW,
    WW,
    WM
}

/// <summary>
/// 【对战】游戏的状态
/// </summary>
public enum GameType
{
    ///空闲阶段，可以做侧泉，第一局操作会显示时间
    Null = 0,
    ///准备阶段，多了一个准备按钮和退出按钮
    Ready = 1,
    ///进场阶段，双方进场上半场倒水
    BottomPour = 2,
    ///出牌阶段，进入下半场  
    PlayHand = 3,
    ///结束阶段，回到空闲阶段，多了一个继续按钮
    GameOver = 4
}

/// <summary>
/// 比赛时间类型
/// </summary>
public enum TimeType
{
    /// <summary>
    /// Values are implicit: 0, 1 and 2 in listed order.
    /// </summary>
    StartPour,
    StarHandCard,
    CombatResult
}

/// <summary>
/// Holds a single member, UserInfoResult, with value 0.
/// </summary>
public enum EEventType
{
    UserInfoResult
}

/// <summary>
/// None is 0, followed by the four edges in the order Top, Left, Bottom, Right.
/// </summary>
public enum UniWebViewTransitionEdge {
	None,
	Top,
	Left,
	Bottom,
	Right
}
public enum UniWebViewOrientation
{
	Portrait,
	LandScape,
}
