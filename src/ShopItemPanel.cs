/*
 * Detail panel for a shop entry, shown in one of two modes. The "武功秘籍" mode has a quantity and two
 * currency buttons; the "道具" mode has a description. Other UI sends ShopInfomation or DaojuInfo,
 * which are relayed to the network area. The reply returns as ShopItemInfo with a GoodsCode, and
 * SetInfo fills the view, choosing the mode by whether Description is empty. The header text stays
 * the mode flag afterwards. Confirming the exchange dialog sends id, currency, quantity and
 * password as one string array.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;
using UnityEngine.UI;


    public class ShopItemPanel : UIBase
    {

        RectTransform upBg;
        Button backBtn;
        Text upBgText;

        RawImage ItemImg;
        Text NameText;
        Text PriceText;
        Text StartNum;
        Button SubBtn;
        Button SumBtn;
        Button WESBtn;
        Button MWESBtn;

		/// 兑换按钮
		Button ExchangeBtn;

		/// 兑换界面
		RectTransform BgRect;
        Button SureBtn;
        /// 支付密码
        InputField PassInput;

		Button CloseBtn;
		Transform NumBg;
		Transform DesBg;
		Text desText;

	    /// <summary>
	    /// Press handler on the quantity minus button. It is enabled only in the quantity mode and
	    /// switched off when leaving through back.
	    /// </summary>
	    OnSubPressDown onsub;
    
        ///0 id,1 type, 2 num, 3 pass
        private string[] itemarr = new string[4];
        // Use this for initialization
        void Awake()
        {
            Bind(
                UIEvent.ShopInfomation,
                UIEvent.ShopItemInfo,
                UIEvent.DaojuInfo
				);

            upBg = transform.Find("UpBg").GetComponent<RectTransform>();
            upBgText = transform.Find("UpBg/Text").GetComponent<Text>();
            backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();

            ItemImg = transform.Find("ItemImg").GetComponent<RawImage>();
            NameText = transform.Find("NameText").GetComponent<Text>();
            PriceText = transform.Find("PriceText").GetComponent<Text>();
            StartNum = transform.Find("NumBg/NumText").GetComponent<Text>();
            ExchangeBtn = transform.Find("ChangeBtn").GetComponent<Button>();

            BgRect = transform.Find("BgImg").GetComponent<RectTransform>();
            SureBtn = transform.Find("BgImg/SureBtn").GetComponent<Button>();
            PassInput = transform.Find("BgImg/PassInput").GetComponent<InputField>();
            CloseBtn = transform.Find("BgImg/CloseBtn").GetComponent<Button>();
			NumBg = transform.Find ("NumBg");
			DesBg = transform.Find ("DesBg");
			desText = transform.Find ("DesBg/DesText").GetComponent<Text> ();

            WESBtn = transform.Find("WESBtn").GetComponent<Button>();
            MWESBtn = transform.Find("MWESBtn").GetComponent<Button>();
            onsub = transform.Find ("NumBg/SubBtn").GetComponent<OnSubPressDown>();

            WESBtn.onClick.AddListener(click_WESBtn);
            MWESBtn.onClick.AddListener(click_MWESBtn);
            backBtn.onClick.AddListener(click_BackBtn);
            ExchangeBtn.onClick.AddListener(click_ChangeBtn);
            SureBtn.onClick.AddListener(click_SureBtn);

            CloseBtn.onClick.AddListener(click_CloseBtn);
        }
        public override void Execute(int eventCode, object message)
        {
            switch (eventCode)
            {
                case UIEvent.ShopInfomation:
                    // Only relays the message to WWWEvent.ShopItem; that handler answers with
                    // ShopItemInfo.
                    Dispatch(AreaCode.WWW, WWWEvent.ShopItem, message.ToString());
                    break;


				case UIEvent.DaojuInfo:
					Dispatch (AreaCode.WWW, WWWEvent.DaojuItem, message.ToString ());
					break;

                case UIEvent.ShopItemInfo:
                    // A direct cast, so a message that isn't a GoodsCode throws
                    // InvalidCastException.
                    SetInfo((GoodsCode)message);
                    break;
            }
        }

        /// <summary>
        /// Assigns the downloaded texture only on success; on error the previous image stays.
        /// </summary>
        IEnumerator loadTexture(RawImage obj, string path)
        {
            WWW w = new WWW(path);
            yield return w;
            if (w.error != null)
            {
                Debug.LogError(w.error);
            }
            else
            {
                obj.texture = w.texture;
            }
        }

        private void SetInfo(GoodsCode gd)
        {
			// GetShopItemInfo never sets Description, so its replies take this "武功秘籍" branch,
			// while the "道具" reply fills it.
			if (string.IsNullOrEmpty (gd.Description)) {
				// Only recolours the labels, which makes MWES the preselected currency.
				click_MWESBtn ();
				upBgText.text = "武功秘籍";
				NumBg.gameObject.SetActive (true);
				DesBg.gameObject.SetActive (false);
				StartCoroutine (loadTexture (ItemImg, gd.ImagePath));
				NameText.text = gd.Name;
				PriceText.text = gd.Price;
				// StartNum is what click_SureBtn later sends as the quantity, so the quantity
				// starts at the server's start_num.
				StartNum.text = gd.Startnum;
				itemarr [0] = gd.Id;
                onsub.enabled = true;
                MWESBtn.enabled = true;
			} else {
				// Preselects WES and then disables MWES, so the red label that click_SureBtn reads
				// can't move off WES.
				click_WESBtn ();
				upBgText.text = "道具";
				NumBg.gameObject.SetActive (false);
				DesBg.gameObject.SetActive (true);
				desText.text = gd.Description;
				StartCoroutine (loadTexture (ItemImg, gd.ImagePath));
				NameText.text = gd.Name;
				PriceText.text = gd.Price;
				itemarr [0] = gd.Id;
                MWESBtn.enabled = false;
			}

        }

		/// <summary>
		/// Label colour is the selection state: red marks the chosen currency, grey the other.
		/// </summary>
		private void click_WESBtn()
		{
			WESBtn.transform.Find("Text").GetComponent<Text> ().color = Color.red;
			MWESBtn.transform.Find("Text").GetComponent<Text> ().color = Color.grey;
		}

		private void click_MWESBtn()
		{
			WESBtn.transform.Find("Text").GetComponent<Text> ().color = Color.grey;
			MWESBtn.transform.Find("Text").GetComponent<Text> ().color = Color.red;
		}

        private void click_ChangeBtn()
        {
            // Disables the main buttons while the dialog is open, so the currency can't change
            // under it.
            GameTool.Panel_AnimScale(BgRect, true);
            ExchangeBtn.enabled = false;
            WESBtn.enabled = false;
            MWESBtn.enabled = false;
        }

        private void click_SureBtn()
        {
			// Exact comparison with Color.red; every other colour falls to mwes.
			if (WESBtn.transform.Find("Text").GetComponent<Text> ().color == Color.red) {
				itemarr [1] = "wes";
			} else {
				itemarr [1] = "mwes";
			}
			// Sent as displayed text; ShopItemWWW posts it without parsing.
			itemarr [2] = StartNum.text;
			itemarr [3] = PassInput.text;
			// The array goes by reference and click_CloseBtn then clears only the input field, so
			// slot 3 keeps the password until the next confirm.
			Dispatch (AreaCode.WWW, WWWEvent.Exchangeneili, itemarr);
            click_CloseBtn();
        }

        private void click_CloseBtn()
        {
            GameTool.Panel_AnimScale(BgRect, false);
            ExchangeBtn.enabled = true;
			// Restores MWES only outside "道具" mode, relying on the header text written by SetInfo.
			if (!upBgText.text.Equals ("道具")) {
				MWESBtn.enabled = true;
			}
            WESBtn.enabled = true;
            PassInput.text = string.Empty;
        }

        private void click_BackBtn()
        {
			// Turns off the long-press handler so it stays inactive while the panel is off the
			// stack.
			onsub.enabled = false;
            ClickAnim(backBtn);
            UIManager.Instance.PopPanel();
        }

        public override void OnEnter() { playForward(); }
        public override void OnPause() { playBack(); }
        public override void OnResume() { playForward(); }
        public override void OnExit() { playBack(); }

        void playForward()
        {
            this.gameObject.SetActive(true);
            GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
           
        }

        void playBack()
        {
            // Schedules the base method named active after Duration seconds, while the header
            // moves up by 110.
            this.Invoke("active", Duration);
            GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
        }
    }
