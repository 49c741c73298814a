    /// <summary>
    /// Integer codes that name network requests in the event dispatch. A WWW handler binds the
    /// codes it serves in Awake and switches on them in Execute, and UI code calls Dispatch with
    /// AreaCode.WWW, a code and a payload. ShopItemPanel sends ShopItem, DaojuItem and
    /// Exchangeneili, which are exactly the three that ShopItemWWW binds, and ShareWWW binds
    /// ShareInfo. The constants are compiled into their users, so renumbering one needs those users
    /// rebuilt.
    /// </summary>
    public class WWWEvent
    {
        /// <summary>
        /// Values 0 to 59 run consecutively. A new code appended here would take 60, which stays
        /// clear of the hex blocks below.
        /// </summary>
        public const int SendCode = 0;
        /// <summary>
        /// Execute tells events apart only by this value, so two names sharing a number would be
        /// one event to it.
        /// </summary>
        public const int LogintWWW = 1;
        public const int UserMaki =  2;
        public const int UserNeili = 3;
        public const int InviteInfo = 4;
        public const int RealName = 5;
        public const int SavePlayerGender = 6;

        public const int AuctionItemInfo = 7;
        public const int UpdateAuctionItemInfo = 8;
        public const int ShopRumenMiji = 9;
        public const int GetMenpaiGxRankingInfo = 10;
        public const int SendAddressInfo = 11;
        public const int GainNeili = 12;
        public const int GetShopMenpaiMijiInfo = 13;
        public const int GetGoodsShippingInfo = 14;
        public const int CountDownListener = 15;
        /// <summary>
        /// Its payload must read as an integer, because ShareWWW runs int.Parse on
        /// message.ToString().
        /// </summary>
        public const int ShareInfo = 16;
        public const int ExitLogin = 17;
        public const int InitNetInfo = 18;
        public const int ChangeName = 19;

        public const int ChangeObnoZo = 20;
        public const int SetPassWord = 21;
        public const int UserIsExist = 22;
        public const int GetHandlingFee = 23;
        /// <summary>
        /// Values separate from SetPassWord and UserIsExist, so a handler can bind one pair without
        /// the other.
        /// </summary>
        public const int SetPassWord2 = 24;
        public const int UserIsExist2 = 25;
        public const int SyncStatus = 26;
        public const int ShowDays = 27;
        public const int ChangeZhenqi = 28;
        public const int ReInZhenqi = 29;
        public const int ReInNeili = 30;
        public const int ShopItem = 31;
        /// <summary>
        /// Carries the four-slot string array, not a string. ShopItemWWW routes it to its coroutine
        /// named BuyMiji, not the BuyMiji code below.
        /// </summary>
        public const int Exchangeneili = 32;
        public const int ZhenqiChangeWES = 33;
        public const int NeiliChangeWES = 34;
        public const int ConfirmAcc = 35;
        public const int UpExchange = 36;
        public const int CreateMenpai = 37;
        public const int SendPassCode = 38;
        public const int ChangePass = 39;
        public const int LoadWesAndMwes = 40;
        public const int AddAddress = 41;
        public const int LoadAddressList = 42;
        public const int WESRecord = 43;
        public const int MWESRecord = 44;
        public const int OutChangeWEs = 45;
        public const int Exchangeneili2 = 46;
        public const int DeleteAddre = 47;

        public const int TakeOverAddress = 48;
        public const int EditAddress = 49;
        public const int SendGoodsWWW = 50;
        public const int GetNeiliList = 51;
        public const int GetZhenqiList = 52;
        public const int GetNeiliCount = 53;
        public const int GetAllNeili = 54;
        public const int GetNewsList = 55;
        public const int GetMarketValue = 56;
        public const int GetFeeList = 57;
        public const int DaojuItem = 58;
        public const int BuyMiji = 59; //购买秘籍 (InputPassPanel -> InputPassWWW)

        #region 万里挑一事件
        /// <summary>
        /// 获取钱购商品信息
        /// </summary>
        public const int GetQianggouItemInfo = 0xC9;

        /// <summary>
        /// 获取随机数
        /// </summary>
        public const int GetRandNums = 0xCA;

        /// <summary>
        /// 确认支付
        /// </summary>
        public const int SurePay = 0xCB;

        /// <summary>
        /// 获取发货地址信息
        /// </summary>
        public const int GetDeliverGoodsInfo = 0xCC;

        /// <summary>
        /// 填写发货地址
        /// </summary>
        public const int SetDeliverGoodsInfo = 0xCD;

        /// <summary>
        /// 进行中的商品信息
        /// </summary>
        public const int GetMyQianggouItemList = 0xCE;
        #endregion

        #region 兑换

        /// <summary>
        /// 0x12D to 0x12F are 301 to 303, and the block above runs from 0xC9 to 0xCE, which is 201
        /// to 206, so each group sits in its own hundred with room to grow.
        /// </summary>
        public const int SetBindInfo = 0x12D;
        public const int GetDuihuanInfo = 0x12E;
        public const int ConfirmDuihuan = 0x12F;
        #endregion
    }
