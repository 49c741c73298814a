using UnityEngine;

/// <summary>
/// Event codes are plain ints matched in each handler's Execute switch. Values need not be
/// contiguous but must stay unique, because two names with one value cannot both be case labels in
/// one switch.
/// </summary>
public class UIEvent
{
    public const int LoginSucess = 0;     //登陆成功后回调
    public const int SendCode = 1;        //获取验证码成功
    public const int RankingInfo= 2;
    public const int ShopInfo= 3;
    public const int CreateShopItem = 4;  //请求购物车数据
    public const int ShopItemInfo = 5;    //购物车里Item信息
    public const int UserNeili = 6;       //玩家的内力信息
    public const int UserMaki = 7;        //玩家的麦币
    public const int TwoCode = 8;         //二维码的网址
    public const int InviteUrl = 9;       //邀请好友的URL
    public const int InviteUserList =10;  //邀请列表信息
    public const int InvietePageCount =11;//有多少页
    public const int RealNameSuccess = 12;//实名认证成功
    public const int RealNameAlready = 13;//以及实名认证过了
    public const int LoginError = 14;     //登陆失败
    public const int SetGenderIsDone = 15;     //设置性别完毕
    public const int OverMijiInfo = 16;   //已修习的秘籍
    public const int IngMijiInfo = 17;    //正在修习的秘籍
    public const int UserInfoShow = 18;   //物品信息页赋值
    /// <summary>
    /// 180 sits outside the 0–59 run and inside the gap after 153. New codes in the 154–199 range
    /// must skip it.
    /// </summary>
    public const int NeiliInfoShow = 180; //内力详情页赋值
    public const int AuctionInfo = 19;    //拍卖信息显示
    public const int AuctionItemInfo = 20; //竞拍详情页
    public const int PrompInfo = 30;       //剩余条数的信息的展示
    public const int LGFInfo = 31;         //轮盘转的信息添加
    public const int MyPropertyInfo = 32;  //我的资产页赋值
    public const int MakiRecordInfo = 33;  //麦币记录页赋值
    public const int HomeInfo = 34;           //初始化门派
    public const int InTroduceInfo = 35; //强购介绍
    public const int MentuInfo = 36; //门徒收益的信息
    public const int MenpaiInfo = 37; //门派信息
    public const int IsAddMenpai = 38; //是否完善门派信息
    public const int IsGender = 39; //是否选择性别
    public const int ShowGxRankInfo = 40; //显示功勋榜单
    public const int ShowShouyiInfo = 41; //显示收益
    public const int PersonalRankInfo = 42; //个人排行榜信息
    public const int GetAddressInfo = 43;//地址信息
    public const int ShowMyAuctionGoodsInfo_Suc = 44; //展示个人物品信息
    public const int ShowMyAuctionGoodsInfo_UnSuc = 45; //展示个人物品信息  没获得商品ID
    public const int OpenShop = 46; //打开商城
    public const int UpdateAucitonInfo = 47; //更新竞拍页
    public const int GainNeiliInfo = 48; //获取内力值

    public const int UpdatePanelName = 49; //更改标题名字
    public const int GetXiulianJindu = 50; //获取修炼进度信息
    public const int ShowStr = 51; //获得弹出窗体的信息
    public const int GainNeiliAnim = 52; //获取内力值动画
    public const int OpenMenpaiMijiShop = 53; //打开门派秘籍商城
    public const int GetNeiliCountInfo = 54; //获取领取内力的最大值 最小值
    public const int VerfyVersion = 55; //验证版本信息
    /// <summary>
    /// This is sent after a bid so the page refreshes only the current price and the total bid
    /// count.
    /// </summary>
    public const int AuctionAllPriceCount = 56; //竞拍页信息更新
    public const int MyGoodsShippingInfo = 57;//获取商品的物流信息
    public const int DataDisplay = 58;//数据动态显示
    /// <summary>
    /// This is not test-only. AuctionItemInfoWWW dispatches the server's msg under this code when a
    /// bid is refused.
    /// </summary>
    public const int Test = 59;
    #region 战斗相关
    public const int FightGameOver = 60;//战斗信息节结
    public const int Identity = 61; //身份信息
    public const int SetFightCombatValue = 62; //战斗力赋值
    public const int FightTimeOut = 63;//战斗结束倒计时

    public const int GetGameResult = 64; //获取游戏结果

    public const int ShowPlayerInfo = 65; //显示玩家信息
    public const int ShowMyPlayerInfo = 66; //显示自己的信息
    public const int ShowHallInfo = 67; //大厅广播界面

    public const int CloseFightTimeOut = 68;//关闭倒计时
    public const int CloseFightPanel = 69;//关闭战斗
    public const int ExitRoom = 70;//销毁房间
    #endregion
    //---------------------------------------打底线--------------------
    public const int OpenPromptMessage = 100;//提示消息
    public const int ShowSystemMsg = 101;//提示消息2
    public const int SetRoomId = 102;//设置房间号
    public const int CreateRoomBtnEnable = 103;

    public const int AddRoomBtnEnable = 104;//设置加入房间号
    public const int FastMatchRoomEnable = 105;//匹配房间号

    public const int DissolveRoom = 106;//解散房间

    public const int CloseHall = 107; //关闭大厅
    public const int JoinHall = 108;
    public const int IsExitRoom = 109; //标记已退出房间
    public const int ShowGuize = 110;
    public const int PkBtnEnable = 111; //Pk按钮关闭
    public const int WorldUrl = 112; //跳转世界
    public const int ChangeName = 113; //更改武林名册名字
    public const int ChangeXFW = 114; //更改携丰委名字
    public const int SetPassword = 115;
    public const int UserIsExist = 116;
    public const int IntoXFW = 117;
    public const int SetPassword2 = 118;
    public const int UserIsExist2 = 119;
    public const int ShowDays = 120;
    public const int ReInZhenqi = 121;
    public const int ReInNeili = 122;
    public const int GetCodeAddress = 123;
    public const int ShopInfomation = 124;
    public const int ShopInfoPanel = 125;
    public const int ShowCode = 126;
    public const int GetAddressW = 127; //获取地址
    public const int ShowCode2 = 128;
    public const int GetAddressM = 129; //获取地址弹窗
    public const int AddAdress = 130; //添加地址
    public const int AddAddressList = 131; //添加地址列表
    public const int GetWesRecord = 132; //获取携丰委明细
    public const int GetMWesRecord = 133; //获取麦币明细
    public const int InputPass = 134; //输入设置密码
    public const int MyMijiInfo = 135; //选择武功方案
    public const int GetAddressList = 136; //m我的收货地址列表
    public const int EditAddress = 137; //Jg 编辑地址
    public const int GetGoodsId = 138;
    public const int GetRewordList = 139;
    public const int NeiliChangeList = 140;//内力变化记录
    public const int ZhenqiChangeList = 141;//真气变化记录
    public const int DelteAddress = 142;//删除地址
    public const int CodeImgAddress = 143;//二维码
    public const int CodeImgAddress2 = 144;//二维码

    public const int GetDailyNeiliReword = 145;
    public const int SetWESVa = 146; //携丰委赋值
    public const int GetNewsList = 147; //我的文章列表
    public const int LoadNew = 148; //跳转我的文章详情页
    public const int GetAnnounce = 149; //获取公告
    public const int SetMarketValue = 150; //设置市场值
    public const int SetFeeBtn = 151; //设置手续费按钮
    public const int GetFeeList = 152; //手续费明细
    public const int DaojuInfo = 153;
    public const int AUCTION_INFO_GOODHANT = 154; //竞拍详情页提示
    public const int Backpack = 155; //我的秘籍记录
    public const int CHANGE_ZHENQI_SHOW = 156; //真气兑换: 用户是否存在
    public const int SET_INPUT_PASSWORD = 157; //真气兑换: 设置密码结果
    public const int CHANGE_ZHENQI = 158; //真气兑换结果
    public const int JUMPINPUTPASSWORD = 159; //WWW area: ReInWWW 检查用户
    public const int SETSYNCSTATE = 160; //WWW area: ReInWWW 设置密码
    public const int REINISSYNC = 161; //WWW area: ReInWWW 同步进度
    public const int E_SHOP_TYPE = 162; //商城类型 (menpai)
    public const int E_GOODS_LIST = 163; //商城商品列表
    public const int CloseWebView = 164; //网页标题
    public const int RandomMsg = 165; //清空转出地址
    public const int SHOW_FINANCING = 166; //创建角色提示
    public const int TriggerRoom = 168; //进入房间
    public const int ResetPanel = 169; //重置战斗界面
    public const int DissolveMask = 170; //解散遮罩

    /// <summary>
    /// Set apart at 500, clear of every other block.
    /// </summary>
    public const int TestText = 500;


    /// <summary>
    /// This block runs from 200 to 210, followed by 301 and 302. 211–300 are unused.
    /// </summary>
    public const int GetQianggouRankItemList = 200; //获取可转让的抽奖记录
    public const int GetQiangGouItemList = 201;//获取赢得的抽奖记录
    public const int GetQiangGouItemInfo = 202;//获取可转让记录的详情信息
    public const int GetRandNums = 203;//获取随机数
    public const int GetSucItem = 204;//获取提示信息成功
    public const int GetFailItem = 205;//获取提示信息不成功
    public const int GetIngItem = 206;//获取提示信息正在显示
    public const int IsDeliveGoods = 207;//是否是手动发货
    public const int ShowNumsInfo = 208;//显示中奖信息
    public const int NeiliBrokerOutData = 209;//提示
    public const int SetDeliverInfo = 210;//设置快递信息
    public const int ShowBindInfo = 301; //显示绑定信息
    public const int ShowDuihuanInfo = 302; //显示兑换信息
}
