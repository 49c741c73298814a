/*
 * Builds and runs an auction hall panel that is filled by events passed to Execute. An AuctionInfo
 * list becomes rows under one of three tab containers, chosen by each entry's Is_Start value.
 * NeiliInfoShow copies a player field into neiliText, and ShowStr fills the notice board. Every
 * row built is recorded in listAuctionItem and every downloaded picture in listAuctionTexture, so
 * clearAuctionItems can destroy both sets together. Rows with a countdown each run their own timer
 * coroutine, which rewrites the row's TimeText every second. Tab buttons swap icons, sprites and
 * the active container, and the enter, pause, resume and exit hooks slide the top bar in or out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Auction hall panel with three tabs (now, after, before), each its own container. Rows are built
/// from the AuctionInfo list and destroyed again by clearAuctionItems.
/// </summary>
public class NeiliAuctionPanel : UIBase
{
    private Text neiliText;
    private Text noticeText;
    private Button backBtn;
    private Transform auctionParent;
    private Transform afterParent;
    private Transform beforeParent;
    private Button myAuctionBtn;
    private Button guizeBtn;
    private Image guizeImage;
    private RectTransform imageRect;
    private Button yesBtn;
    private RectTransform upBg;

    private Button nowBtn;
    private Button afterBtn;
    private Button beforeBtn;

    private GameObject nowBg;
    private GameObject afterBg;
    private GameObject beforeBg;

    private RectTransform contentRec;

    /// <summary>
    /// Receives each entry's Image url in createAuctionItem, including entries that produce no row,
    /// and is emptied by clearAuctionItems.
    /// </summary>
    List<string> listAuctionTextureUrl = new List<string>();
    /// <summary>
    /// Holds every instantiated row, whichever tab it went to, so that clearAuctionItems can
    /// destroy them all in one pass.
    /// </summary>
    List<GameObject> listAuctionItem = new List<GameObject>();
    /// <summary>
    /// Holds only textures from downloads that succeeded; destroying a row does not destroy the
    /// texture shown on its RawImage, so these are destroyed separately.
    /// </summary>
    List<Texture> listAuctionTexture = new List<Texture>();
    /// <summary>
    /// Every child is found by its hierarchy path; if a child is renamed or moved, Find returns
    /// null and the GetComponent call on it throws here.
    /// </summary>
    private void Awake()
    {
        Bind(UIEvent.AuctionInfo,UIEvent.NeiliInfoShow,UIEvent.ShowStr);
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        neiliText = transform.Find("AuctionBg/Content/NeiliValueBg/neiliText").GetComponent<Text>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        noticeText = transform.Find("AuctionBg/Content/NoticeBoardBg/View/Text").GetComponent<Text>();
        auctionParent = transform.Find("AuctionBg/Content/Now/Now");
        afterParent = transform.Find("AuctionBg/Content/After/After");
        beforeParent = transform.Find("AuctionBg/Content/Before/Before");
        myAuctionBtn = transform.Find("AuctionBg/Content/Editor/myAuctionBtn").GetComponent<Button>();
        guizeBtn = transform.Find("AuctionBg/Content/Editor/guizeBtn").GetComponent<Button>();
        guizeImage = transform.Find("guize").GetComponent<Image>();
        imageRect = transform.Find("guize/Image").GetComponent<RectTransform>();
        contentRec = transform.Find("AuctionBg/Content").GetComponent<RectTransform>();
        yesBtn = transform.Find("guize/Image/yesBtn").GetComponent<Button>();

        nowBtn = transform.Find("AuctionBg/Content/BtnBg/NowBtn").GetComponent<Button>();
        afterBtn = transform.Find("AuctionBg/Content/BtnBg/AfterBtn").GetComponent<Button>();
        beforeBtn = transform.Find("AuctionBg/Content/BtnBg/BeforeBtn").GetComponent<Button>();

        nowBg = transform.Find("AuctionBg/Content/Now").gameObject;
        afterBg = transform.Find("AuctionBg/Content/After").gameObject;
        beforeBg = transform.Find("AuctionBg/Content/Before").gameObject;
    }

    private void Start()
    {
        // Listeners are attached in Start, after Awake has cached every button, and only once for
        // the life of the component.
        addListener();
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.AuctionInfo:
                // New rows are appended here. Old ones are removed only by clearAuctionItems, which
                // runs on disable or when a countdown ends.
                StartCoroutine(CreateAuction((List<AuctionCode>)message));
                break;
            case UIEvent.NeiliInfoShow:
                // The message is ignored; the text is read from PlayerInfoStatus.userinfo.Wes,
                // which must already be set when this event is dispatched.
                this.neiliText.text = PlayerInfoStatus.userinfo.Wes;
                break;
            case UIEvent.ShowStr:
                // The message must be non-null, or ToString throws.
                this.noticeText.text = message.ToString();
                break;
            default:
                break;
        }
    }

    private void addListener()
    {
        myAuctionBtn.onClick.AddListener(click_MyAuctionBtn);
        guizeBtn.onClick.AddListener(click_GuizeBtn);
        yesBtn.onClick.AddListener(click_YesBtn);
        backBtn.onClick.AddListener(click_BackBtn);
        nowBtn.onClick.AddListener(click_NowBtn);
        afterBtn.onClick.AddListener(click_AfterBtn);
        beforeBtn.onClick.AddListener(click_BeforeBtn);
    }

    private void removeListener()
    {
        myAuctionBtn.onClick.RemoveListener(click_MyAuctionBtn);
        guizeBtn.onClick.RemoveListener(click_GuizeBtn);
        yesBtn.onClick.RemoveListener(click_YesBtn);
        backBtn.onClick.RemoveListener(click_BackBtn);
        nowBtn.onClick.RemoveListener(click_NowBtn);
        afterBtn.onClick.RemoveListener(click_AfterBtn);
        beforeBtn.onClick.RemoveListener(click_BeforeBtn);
    }

    /// <summary>
    /// 退出按钮
    /// </summary>
    private void click_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }
    /// <summary>
    /// 当前拍卖按钮
    /// </summary>
    private void click_NowBtn()
    {
        // Each tab handler follows the same pattern with the roles rotated: it shows only its own
        // Icon, loads the plain sprite (A, B or C) for itself and the "ed" variant for the other
        // two, then activates only its own container.
        ClickAnim(nowBtn);
        nowBtn.transform.Find("Icon").GetComponent<Image>().enabled = true;
        afterBtn.transform.Find("Icon").GetComponent<Image>().enabled = false;
        beforeBtn.transform.Find("Icon").GetComponent<Image>().enabled = false;
        // If a path is missing, Resources.Load returns null and the as-cast leaves the button with
        // no sprite.
        nowBtn.GetComponent<Image>().sprite = Resources.Load("UI/conditionTexture/A",typeof(Sprite)) as Sprite;
        afterBtn.GetComponent<Image>().sprite = Resources.Load("UI/conditionTexture/Bed",typeof(Sprite)) as Sprite;
        beforeBtn.GetComponent<Image>().sprite = Resources.Load("UI/conditionTexture/Ced",typeof(Sprite)) as Sprite;

        nowBg.SetActive(true);
        afterBg.SetActive(false);
        beforeBg.SetActive(false);
    }
    /// <summary>
    /// 预售按钮
    /// </summary>
    private void click_AfterBtn()
    {
        ClickAnim(afterBtn);
        afterBtn.transform.Find("Icon").GetComponent<Image>().enabled = true;
        nowBtn.transform.Find("Icon").GetComponent<Image>().enabled = false;
        beforeBtn.transform.Find("Icon").GetComponent<Image>().enabled = false;
        nowBtn.GetComponent<Image>().sprite = Resources.Load("UI/conditionTexture/Aed",typeof(Sprite)) as Sprite;
        afterBtn.GetComponent<Image>().sprite = Resources.Load("UI/conditionTexture/B",typeof(Sprite)) as Sprite;
        beforeBtn.GetComponent<Image>().sprite = Resources.Load("UI/conditionTexture/Ced",typeof(Sprite)) as Sprite;

        nowBg.SetActive(false);
        afterBg.SetActive(true);
        beforeBg.SetActive(false);
    }
    /// <summary>
    /// 前售按钮
    /// </summary>
    private void click_BeforeBtn()
    {   
        ClickAnim(beforeBtn);
        beforeBtn.transform.Find("Icon").GetComponent<Image>().enabled = true;
        afterBtn.transform.Find("Icon").GetComponent<Image>().enabled = false;
        nowBtn.transform.Find("Icon").GetComponent<Image>().enabled = false;

        nowBtn.GetComponent<Image>().sprite = Resources.Load("UI/conditionTexture/Aed",typeof(Sprite)) as Sprite;
        afterBtn.GetComponent<Image>().sprite = Resources.Load("UI/conditionTexture/Bed",typeof(Sprite)) as Sprite;
        beforeBtn.GetComponent<Image>().sprite = Resources.Load("UI/conditionTexture/C",typeof(Sprite)) as Sprite;
        
        nowBg.SetActive(false);
        afterBg.SetActive(false);
        beforeBg.SetActive(true);
    }


    /// <summary>
    /// 设置游戏说明 界面的显示
    /// </summary>
    /// <param name="isOpen"></param>
    private void setGuizePanel(bool isOpen)
    {
        // Opening shows the guize overlay, scales in its Image and slides upBg to y 110, the same
        // position playBack uses. Closing reverses all three and moves upBg back to 0.
        if (isOpen)
        {
            guizeImage.enabled = true;
            GameTool.Panel_AnimScale(imageRect, true);
            GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
        }
        else
        {
            guizeImage.enabled = false;
            GameTool.Panel_AnimScale(imageRect, false);
            GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
        }
    }

    private void click_YesBtn()
    {
        // yesBtn is a child of guize/Image and closes the overlay that click_GuizeBtn opened.
        ClickAnim(yesBtn);
        setGuizePanel(false);
    }

    /// <summary>
    /// 点击“我的拍卖”按钮
    /// </summary>
    private void click_MyAuctionBtn()
    {
        ClickAnim(myAuctionBtn);
        UIManager.Instance.PushPanel(UIPanelType.MyAuctionCountInfoPanel);
    }

    /// <summary>
    /// 点击 “游戏说明”按钮
    /// </summary>
    private void click_GuizeBtn()
    {
        ClickAnim(guizeBtn);
        setGuizePanel(true);
    }

    /// <summary>
    /// OnEnter and OnResume both call playForward, and OnPause and OnExit both call playBack, so a
    /// panel covered by another one animates the same way as one that is closed.
    /// </summary>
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

    private void playForward()
    {
        // Activation comes before the slide so that the bar is visible while it moves to y 0. If
        // the object was inactive, this also triggers OnEnable, which resets the tabs to "now".
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
 
    }
    private void playBack()
    {
        // Invoke calls the method named "active" by name after Duration seconds, giving the
        // slide-out time to play first.
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg,new Vector3(0,110,0));
    }

    private void OnDisable()
    {
        // Leaving the panel destroys all rows and textures, so a later opening shows nothing until
        // a new AuctionInfo event arrives.
        clearAuctionItems();
    }

    private void OnEnable()
    {
        
        // btnInit resets only icons and containers, so the three sprite loads that follow set the
        // matching A / Bed / Ced set for the "now" tab.
        btnInit();
        nowBtn.GetComponent<Image>().sprite = Resources.Load("UI/conditionTexture/A",typeof(Sprite)) as Sprite;
        afterBtn.GetComponent<Image>().sprite = Resources.Load("UI/conditionTexture/Bed",typeof(Sprite)) as Sprite;
        beforeBtn.GetComponent<Image>().sprite = Resources.Load("UI/conditionTexture/Ced",typeof(Sprite)) as Sprite;

    }

    /// <summary>
    /// 释放memery泄漏
    /// </summary>
    private void clearAuctionItems()
    {
        // Destroy only marks objects for removal at the end of the frame. Clearing the list right
        // after stops a later call from destroying the same objects again.
        for(int i = 0;i < listAuctionItem.Count;i++)
        {
            Destroy(listAuctionItem[i]);
        }
        listAuctionItem.Clear();
        // The downloaded pictures go with their rows.
        for(int i = 0;i < listAuctionTexture.Count;i++)
        {
            Destroy(listAuctionTexture[i]);
        }
        listAuctionTexture.Clear();
        listAuctionTextureUrl.Clear();
        // After the wipe, the tab icons and containers return to the "now" tab.
        btnInit();
    }
    private void btnInit()
    {
        nowBtn.transform.Find("Icon").GetComponent<Image>().enabled = true;
        afterBtn.transform.Find("Icon").GetComponent<Image>().enabled = false;
        beforeBtn.transform.Find("Icon").GetComponent<Image>().enabled = false;

        nowBg.SetActive(true);
        afterBg.SetActive(false);
        beforeBg.SetActive(false);
    }

    private IEnumerator CreateAuction(List<AuctionCode> list)
    {

        // The wait panel stays open while createAuctionItem builds the rows. Picture downloads and
        // countdowns started inside it carry on afterwards in their own coroutines.
        WaitPanel.Instance.Open();
        yield return StartCoroutine(createAuctionItem(list));
        WaitPanel.Instance.Close();
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    /// <param name="fixedTime"></param>
    /// <param name="obj"></param>
    /// <returns></returns>
    IEnumerator timer(long fixedTime,GameObject obj)
    {
        // Worked example: with FixedTime 90062, the first tick makes it 90061, giving days 1,
        // hours 25 - 24 = 1, minutes 1501 % 60 = 1 and seconds 1, so the row reads "1 天 1 小时 1 分 1
        // 秒". The first update comes only after the first one-second wait. A value of zero or less
        // skips the loop entirely.
        while(fixedTime > 0)
        {
            yield return new WaitForSeconds(1);
            // The row is gone once another countdown's refresh has destroyed every row.
            if (obj == null) yield break;
            fixedTime--;

            // TimeText is looked up again on every tick. The long divisions truncate, so each
            // field shows whole units only.
            Text t = obj.transform.Find("TimeText").GetComponent<Text>();
            string days = (fixedTime / 86400).ToString();
            string hours = (fixedTime / 3600 - ( fixedTime / 86400 ) * 24 ).ToString();
            string minutes = (fixedTime / 60 % 60 ).ToString();
            string seconds = (fixedTime % 60).ToString();
            t.text = days + " 天 " + hours + " 小时 " + minutes + " 分 " + seconds + " 秒";
        }
        // Any single countdown reaching zero destroys every row and dispatches CountDownListener to
        // the WWW area.
        clearAuctionItems();
        Dispatch(AreaCode.WWW,WWWEvent.CountDownListener,null);
    }

    /// <summary>
    /// 创建 拍卖item
    /// </summary>
    private IEnumerator createAuctionItem(List<AuctionCode> list)
    {
        // Defers the build by one frame; after that, the loop below runs without yielding.
        yield return 0;
        WaitPanel.Instance.Open();
        for (int index = 0; index < list.Count; index++)
        {
            // Is_Start "0" goes to the after container with a tinted background and a "距离开始时间:"
            // label, and its button only pops up the row's prompBg. A value other than "0", "1" or
            // "2" creates no row, although its url is still recorded.
            if(list[index].Is_Start.Equals("0"))
            {
                GameObject auctionItem = Instantiate(Resources.Load("UI/AuctionItem") as GameObject);
                auctionItem.transform.SetParent(afterParent, false);
                StartCoroutine(GetTexture(auctionItem, list[index].Image));
                // The countdown length is FixedTime in seconds, and each row from this branch and
                // from the "1" branch gets its own coroutine.
                StartCoroutine(timer(list[index].FixedTime,auctionItem));
                auctionItem.transform.Find("Name").GetComponent<Text>().text = list[index].Name;
                auctionItem.transform.Find("PriceText").GetComponent<Text>().text = list[index].Bid_price_increase;
                Button auctionBtn = auctionItem.transform.Find("AuctionBtn").GetComponent<Button>();
                RectTransform prompBg = auctionItem.transform.Find("prompBg").GetComponent<RectTransform>();
                auctionItem.GetComponent<Image>().color = new Color(0.85f,0.82f,0.75f,1f);
                auctionItem.transform.Find("RemainingText").GetComponent<Text>().text = "距离开始时间:";
                auctionBtn.onClick.AddListener(() =>
                {
                    ClickAnim(auctionBtn);
                    // Checking for a zero x scale opens the prompt only when it is fully closed,
                    // so repeated taps within the three-second window do not start another
                    // closeRect.
                    if(prompBg.localScale.x == 0)
                    {
                        GameTool.Panel_AnimScale(prompBg,true);
                        StartCoroutine(closeRect(prompBg));
                    }
                });
                listAuctionItem.Add(auctionItem);

            }
            else if(list[index].Is_Start.Equals("1"))
            {
                // Is_Start "1" goes to the now container with a "剩余时间:" label. Its button opens
                // AuctionInfoPanel and then dispatches AuctionItemInfo with this row's Id to the
                // WWW area.
                GameObject auctionItem = Instantiate(Resources.Load("UI/AuctionItem") as GameObject);
                auctionItem.transform.SetParent(auctionParent, false);
                StartCoroutine(GetTexture(auctionItem, list[index].Image));
                StartCoroutine(timer(list[index].FixedTime,auctionItem));
                auctionItem.transform.Find("Name").GetComponent<Text>().text = list[index].Name;
                auctionItem.transform.Find("PriceText").GetComponent<Text>().text = list[index].Bid_price_increase;
                auctionItem.transform.Find("RemainingText").GetComponent<Text>().text = "剩余时间:";
                Button auctionBtn = auctionItem.transform.Find("AuctionBtn").GetComponent<Button>();
                // Copying Id into a local gives each lambda its own value. If the lambda read
                // list[index] instead, it would see the shared loop variable, which equals
                // list.Count by click time.
                int id = list[index].Id;
                auctionBtn.onClick.AddListener(() =>
                {
                    ClickAnim(auctionBtn);
                    UIManager.Instance.PushPanel(UIPanelType.AuctionInfoPanel);
                    Dispatch(AreaCode.WWW,WWWEvent.AuctionItemInfo,id);
                });
                listAuctionItem.Add(auctionItem);
            }
            else if(list[index].Is_Start.Equals("2"))
            {
                // Is_Start "2" uses a different prefab under the before container, showing
                // AuctionSuccessUserName and the bid value. It has no timer and no button handler.
                GameObject auctionItem = Instantiate(Resources.Load("UI/Item/AuctionItem_Over") as GameObject);
                auctionItem.transform.SetParent(beforeParent, false);
                StartCoroutine(GetTexture(auctionItem,list[index].Image));
                auctionItem.transform.Find("Name").GetComponent<Text>().text = list[index].AuctionSuccessUserName;
                auctionItem.transform.Find("NeiliValue").GetComponent<Text>().text = list[index].Bid_price_increase;
                listAuctionItem.Add(auctionItem);
            }
            listAuctionTextureUrl.Add(list[index].Image);
        }
    }
    
    private IEnumerator closeRect(RectTransform rect)
    {
        // Scales the prompt back down three seconds after it was opened.
        yield return new WaitForSeconds(3);
        GameTool.Panel_AnimScale(rect,false);
    }

    IEnumerator GetTexture( GameObject obj , string url)
    {
        WWW w = new WWW(url);
        yield return w;
        // On a download error, the message is logged, the row keeps the prefab's picture and
        // nothing is recorded for clearAuctionItems.
        if(w.error != null)
        {
            Debug.LogError(w.error);
            yield break;
        }
        Texture2D texture = w.texture;
        // Recorded before being shown, so that clearAuctionItems destroys it along with the rows.
        listAuctionTexture.Add(texture);
        obj.transform.Find("Image").GetComponent<RawImage>().texture = texture;
    }
    
}
