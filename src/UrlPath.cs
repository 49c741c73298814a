    /// <summary>
    /// Holds server endpoints as compile-time string constants. Most are a path appended to the
    /// config base, so changing config moves them together. Network handlers post WWWForm data to
    /// them; for example ShopItemWWW uses ShopItemInfo, DaojuItemInfo, BuyMiji and BuyDaoju, and
    /// ShareWWW uses GetShareInfoUrl. Because these are const, C# copies the full strings into each
    /// assembly that uses them, so an edit takes effect only after those are rebuilt.
    /// </summary>
    public class UrlPath
    {
     
        
		/// <summary>
		/// Primary base; must not end in a slash, since every appended path starts with one.
		/// </summary>
		public const string config = "https://t.app.example";

		/// <summary>
		/// Second base. In this class only SendMenpaiNameInfo builds on it, and it uses an
		/// /index.php/api/ path instead of /api.php/.
		/// </summary>
		public const string config_m = "https://m.app.example";
		//微世界货币系统首页地址
        public const string Url = "https://t.app.example/wap.php/Worldcup/worldIndex/token/";
    
        /// <summary>
        /// Ends in a query key with no value, so callers append a token directly; Url above
        /// likewise ends in a /token/ segment.
        /// </summary>
        public const string XFWUrl = "https://wallet.pay.example/?token=";

        
        /// <summary>
        /// Concatenates to the same string as SendCode further down, so both name one endpoint.
        /// </summary>
        public const string Send_Url = config + "/api.php/base/sendsmscode.html";

        /// <summary>
        /// Login and SMS code paths sit under /api.php/base/, while account and game data paths
        /// mostly sit under /api.php/index/.
        /// </summary>
        public const string Login_Url = config + "/api.php/base/login.html";

        public const string Ranking_Url = config + "/api.php/index/getIndexData.html";

		public const string Reward_Url = config + ".html";

        /// <summary>
        /// This line uses /Wes/ and the next uses /wes/; each string is sent exactly as written, so
        /// keep the case when editing.
        /// </summary>
        public const string Shop_Url = config + "/api.php/Wes/getBook.html";

        public const string Daoju_Url = config + "/api.php/wes/getDaoju.html";

        public const string Invite_Url = config + "/api.php/index/get_invite.html";

        public const string RealName_Url = config + "/api.php/index/realname.html";

        public const string UserInfo_Url = config + "/api.php/index/get_user_info.html";

        //获取绵币
        public const string GetMakiList_Url = config + "/api.php/index/get_qb_recode.html";

        //设置性别
        public const string SetPlayerGender = config + "/api.php/index/save_user_info.html";

        //我的秘籍
        public const string MyMijiInfo = config + "/api.php/index/get_own_success_bid_order.html";

        //拍卖信息
        public const string AuctionInfo = config + "/api.php/index/get_bid_good_list.html";

        //拍卖物品详细信息 
        public const string AuctionItemInfo = config + "/api.php/index/get_bid_record.html";

        //更改最后一次拍卖信息
        public const string UpdateAuctionInfo = config + "/api.php/index/bid_goods.html";
       
        //门派信息
        public const string MenpaiInfo = config + "/api.php/index/get_menpai_info.html";
        
        //门派贡献度排行
        public const string MenPaiRankInfo = config + "/api.php/index/get_all_menpai.html";

        //门徒信息
        public const string MentuInfo = config + "/api.php/index/get_invite_user_info.html";

		//每月收益（影响力）
		public const string ShouyiInfo = config + "/api.php/index/user_month_profit.html";

		//门派贡献度排行
		public const string PersonalRankingInfo = config + "/api.php/index/menpai_user_profit_list.html";

		//拍卖物品地址填写
		public const string SendAddressInfo = config + "/api.php/index/save_bid_shipping.html";
	
		//我的拍卖物品地址
		public const string MyAuctionGoodsInfo = config + "/api.php/index/get_user_bid_record.html";

		//门派添加名称
		public const string SendMenpaiNameInfo = config_m + "/index.php/api/Tianxiadao/get_game_menpai_init_goods.html";
		
		//收取真气
		public const string GainNeiliInfo = config + "/api.php/index/get_unget_neili_by_one.html";

		//获取待收取数
		public const string GetNeiliCount = config + "/api.php/index/get_unget_neili.html";

		//获取新version
		public const string GetNewVersion = config + "/api.php/base/get_app_version.html";

		//获取收货信息
		public const string GetShippingUrl = config + "/api.php/index/get_bid_shipping.html";

		//获取分享内容
		public const string GetShareInfoUrl = config + "/api.php/index/get_share_info.html";
	
		//退出登录
		public const string ExitLoginUrl = config + "/api.php/base/logout.html";

        //检查版本是否需要初始化数据
		public const string InitNetInfiUrl = config + "/api.php/index/init_game_status.html";
        /// <summary>
        /// These ten endpoints share the /api.php/Yiyuan/ prefix.
        /// </summary>
        public const string GetQianggouItemList = config + "/api.php/Yiyuan/get_yyg_goods_list.html";
        public const string GetQianggouItemInfo = config + "/api.php/Yiyuan/get_yyg_goods.html";
        public const string GetRandNums      =        config + "/api.php/Yiyuan/get_select_num.html";
        public const string SurePay = config + "/api.php/Yiyuan/pay.html";
        public const string QianggouFailInfo = config + "/api.php/Yiyuan/get_yyg_user_fail.html";
        public const string QianggouSucInfo = config + "/api.php/Yiyuan/get_yyg_user_success.html";
         public const string QianggouIngInfo = config + "/api.php/Yiyuan/get_yyg_my_goods.html";
        public const string QianggouRankInfo = config + "/api.php/Yiyuan/get_already_goods_top_ten.html";
        public const string ShouhuoAddress = config + "/api.php/Yiyuan/write_address_to_orders.html";
        public const string GetShouhuoAddress = config + "/api.php/Yiyuan/get_orders_address_info.html";
        public const string OpenDuihuan = config;
        /// <summary>
        /// These three /api/prom/ paths have no .php, unlike the other config-based paths.
        /// </summary>
        public const string SetBindDuihuan =  config + "/api/prom/bind_users.html";
        public const string GetDuihuanInfo =  config + "/api/prom/get_balace.html";
        public const string ConfirmDuihuan =  config + "/api/prom/duihuan.html";
        #region 改名   
        /// <summary>
        /// The region after this one has GetHandlingFee and UserIsExist as full literals on their
        /// own host, so changing config does not move them.
        /// </summary>
        public const string ChangeName = config + "/api.php/index/editNickname.html";
        #endregion

        #region 万里挑一
        /// 获取手损价
        public const string GetHandlingFee = "https://wallet.pay.example/api.php/base/getServiceCharge.html";
        /// 用户是否存在
        public const string UserIsExist = "https://wallet.pay.example/api.php/base/checkUsersIsset.html";
        /// 设置密码
        public const string SetPassword = config + "/api.php/index/setPassword.html";
        /// 绵->XFW && 真气->XFW
        public const string ChangeXFW = config + "/api.php/index/get_neili_zhenqi_k.html";
        #endregion

        #region 玩家进度条
        /// 万里挑一同步进度
        public const string SyncStatus = config + "/api.php/index/setIs_sync.html";
        /// 返回万里挑一显示天数
        public const string ShowDays = config + "/api.php/index/give_grade_info.html";
        #endregion

        #region 充值
        /// 充值
        public const string ReInMoney =  config + "/api.php/tianxiaapi/recast.html";
        #endregion

        #region 秘籍界面
        /// 商品详情
        public const string ShopItemInfo = config + "/api.php/Wes/getBookInfo.html";
        /// 购买秘籍
        public const string BuyMiji = config + "/api.php/Wes/pay.html";
        /// 背包道具界面
        public const string BuyDaoju = config + "/api.php/wes/pay_daoju.html";
        #endregion



        #region 资产互换界面

        /// 真气转wes
        public const string ZhenqiChangeWES = config + "/api.php/Wes/zhenqiToWes.html";
        /// 内力转wes
        public const string NeiliChangeWES = config + "/api.php/Wes/neiliToWes.html";

        #endregion

        #region 资产转移界面

        /// <summary>
        /// Paths from here on mix /Wes/ and /wes/ in the same way; copy the case exactly when
        /// adding a neighbour.
        /// </summary>
        public const string ConfirmAcc = config + "/api.php/Wes/check_token.html";
        public const string UpExchange = config + "/api.php/Wes/transfer.html";

        #endregion


        #region 宗门创建界面
        /// 获取钱包地址信息
        public const string GetCode = config + "/api.php/Wes/get_address_qrcode.html";

        /// 创建宗门
        public const string CreateMenpai = config + "/api.php/Wes/select_menpai.html";

        #endregion


        #region 修改密码界面
        /// 修改登陆密码验证码
        public const string SendCode = config + "/api.php/base/sendsmscode.html";

        /// 修改登陆密码
        public const string ChangePass = config + "/api.php/base/modifyPassword.html";
        #endregion
        /// 获取wes,mwes余额
        public const string LoadWesAndMwes = config + "/api.php/wes/getTokenBalance.html";

        /// 保存地址
        public const string AddAddress = config + "/api.php/wes/add_token_address.html";

        /// 获取地址
        public const string LoadAddressList = config + "/api.php/wes/get_token_address.html";

        /// 查看wes和mwes记录
        public const string GetRecordEs = config + "/api.php/wes/get_transfer_record.html";

        /// wes->ewes
        public const string OutChangeWEs = config + "/api.php/wes/wesToImtoken.html";
        /// 删除地址
        public const string DeleteAddress = config + "/api.php/wes/del_token_address.html";

        /// 收货地址相关

        /// 我的秘籍
        public const string MyMijiRecord = config + "/api.php/wes/get_book_order.html";
      
        /// 收获地址列表
        public const string GetAddressList = config + "/api.php/wes/get_user_shipping_address.html";
        /// 保存地址信息
        public const string TakeOverAddress = config + "/api.php/wes/add_user_shipping_address.html";

        /// 发货地址保存
        public const string SendGoodsUrl = config + "/api.php/wes/add_bid_success_shipping.html";
       

        #region 每日签到
        /// 每日签到奖励
		public const string GetDailyReword = config + "/api.php/wes/get_daliy_game_neili_record.html";
        #endregion

        #region 兑换信息 历史信息
        /// 使用记录 真气
        public const string GetNeiliChangeList = config + "/api.php/wes/get_game_neili_recode.html";
        /// 使用记录 绵币
        public const string GetZhenqiChangeList = config + "/api.php/wes/get_zhenqi_recode.html";
        /// 获取全部的真气值
        public const string GetAllNeili = config + "/api.php/index/get_game_neili_by_ids.html";
        #endregion

        #region 新闻内页
        /// 获取新闻
        public const string GetNewsList = config + "/api.php/base/get_news.html";
        /// 获取公告
        public const string GetAnnounce = config + "/api.php/wes/get_ads.html";
        /// 标记已读
        public const string TagAnnounce = config + "/api.php/wes/has_read_ad.html";
        /// 市值
        public const string GetMarketValue = config +  "/api.php/base/getAllCoinPrice.html";
        /// 修改推荐人消耗 记录
        public const string GetFeeList = config + "/api.php/wes/get_shaoshang_record.html";

        /// <summary>
        /// Used by ShopItemWWW.GetDaojuItemInfo; #region only groups lines and has no effect on the
        /// value.
        /// </summary>
        public const string DaojuItemInfo = config + "/api.php/Wes/getDaojuInfo.html";
        #endregion



    }
