/*
 * Shows one auction item's details and bid history and sends the player's bid. Execute routes each
 * bound event code. AuctionItemInfo fills every field and loads the image behind the wait panel.
 * UpdateAucitonInfo rebuilds the record rows. AuctionAllPriceCount refreshes only the price and
 * bid count. Test and AUCTION_INFO_GOODHANT show a prompt for three seconds. Record rows are
 * tracked in listGo so they can be destroyed before a rebuild and when the panel is disabled.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AuctionItemInfoPanel : UIBase
{
    private Button backBtn;
    private Button auctionBtn;
    private Text auctionCount;

    private RawImage itemImage;
    private Text nameText;
    private Text itemInfoText;
    private Text priceText;
    private Text pricePerText;
    private Text countText;
    private InputField priceField;
    private Transform recordItemParent;
    private RectTransform upBg;

    private RectTransform auctionPromp;
    private Text prompText;

    /// <summary>
    /// Spun continuously by updateRotate while the panel is enabled.
    /// </summary>
    private Transform itemBg; //动画

    /// <summary>
    /// Every record row built by setValue or updateValue, kept so removeList can destroy them all.
    /// </summary>
    List<GameObject> listGo = new List<GameObject>();

    private void Awake()
    {
        // These are the event codes that Execute's switch handles.
        Bind(UIEvent.AuctionItemInfo,UIEvent.UpdateAucitonInfo,
            UIEvent.Test,UIEvent.AuctionAllPriceCount,UIEvent.AUCTION_INFO_GOODHANT);
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        auctionBtn = transform.Find("DownBg/AuctionBtn").GetComponent<Button>();

        auctionCount = transform.Find("DownBg/Text").GetComponent<Text>();

        itemImage = transform.Find("ItemImage/RawImage").GetComponent<RawImage>();
        nameText = transform.Find("ItemInfoBg/NameText").GetComponent<Text>();
        itemInfoText = transform.Find("ItemInfoBg/ItemInfoText").GetComponent<Text>();
        priceText = transform.Find("ItemInfoBg/PriceText").GetComponent<Text>();
        pricePerText = transform.Find("ItemInfoBg/PricePerText").GetComponent<Text>();
        countText = transform.Find("ItemInfoBg/CountText").GetComponent<Text>();

        recordItemParent = transform.Find("Record/RecordBg/Content");
        priceField = transform.Find("DownBg/InputPriceField").GetComponent<InputField>();

        auctionPromp = transform.Find("AuctionPromp").GetComponent<RectTransform>();
        prompText = transform.Find("AuctionPromp/Text").GetComponent<Text>();

        itemBg = transform.Find("ItemImage/bg");
    }

    private void Start()
    {
        addListener();
    }
    private void OnEnable()
    {
        // Unity stops a GameObject's coroutines when it is deactivated, so restarting the spin
        // here on each enable does not stack copies.
        StartCoroutine(updateRotate());
    }

    IEnumerator updateRotate()
    {
        while (true)
        {
            // Waits one frame. The turn is scaled by deltaTime, so the speed is 10 degrees per
            // second whatever the frame rate: at 60 fps each frame turns about 0.17 degrees.
            yield return 0;
            itemBg.Rotate(0, 0, -10 * Time.deltaTime);
        }
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.AuctionItemInfo:
                // Runs as a coroutine because setValue waits for the image download before it
                // closes the wait panel.
                StartCoroutine(setValue(message as AuctionItemInfoCode));
                break;
            case UIEvent.Test:
                // A localScale.x of 0 means the prompt is hidden. A message that arrives while it
                // is shown is dropped, so only one prompClose runs per showing.
                if (auctionPromp.localScale.x == 0)
                {
                    prompText.text = message.ToString();
                    GameTool.Panel_AnimScale(auctionPromp, true);
                    StartCoroutine(prompClose());
                }
                break;
            case UIEvent.AUCTION_INFO_GOODHANT:
                if (auctionPromp.localScale.x == 0)
                {
                    prompText.text = message.ToString();
                    GameTool.Panel_AnimScale(auctionPromp, true);
                    StartCoroutine(prompClose());
                }
                break;
            case UIEvent.UpdateAucitonInfo:
                // Clears the old rows first, because updateValue only appends and the new
                // PriceList would otherwise follow the old one.
                removeList();
                updateValue(message as AuctionItemInfoCode);
                break;
            case UIEvent.AuctionAllPriceCount:
                // Only the current price and total bid count change. The record rows, name and the
                // player's own count stay as they are.
                AuctionItemInfoCode code = (AuctionItemInfoCode)message;
                priceText.text = code.CurrentPrice;
                countText.text = "已出价" + code.AllAuctionCount + "次";
                break;
            default:
                break;
        }
    }

    private void OnDisable()
    {
        // Leaves the panel empty for its next opening: no rows, prompt hidden, field cleared and
        // button enabled.
        removeList();
        GameTool.Panel_AnimScale(auctionPromp, false);
        priceField.text = null;
        auctionBtn.enabled = true;
    }

    private void removeList()
    {
        // Destroy only takes effect at the end of the frame, but the list is cleared now so that
        // no later call touches these rows again.
        for (int i = 0; i<listGo.Count ; i++)
        {
            Destroy(listGo[i]);
        }
        listGo.Clear();
    }

    //设置拍卖物品信息
    IEnumerator setValue(AuctionItemInfoCode itemCode)
    {
        // Opened before the fields are filled and closed only after GetTexture finishes, so it
        // covers the whole load.
        WaitPanel.Instance.Open();
        nameText.text = itemCode.Name;
        itemInfoText.text = itemCode.ItemJieshao;
        priceText.text = itemCode.CurrentPrice;
        pricePerText.text = itemCode.PerPrice;
        countText.text = "已出价" + itemCode.AllAuctionCount + "次";
        auctionCount.text = "你共参与" + itemCode.PriceCount + "次竞拍";
        List<List<string>> list = itemCode.PriceList;
        // Each inner list is read as name, time, price at indices 0 to 2, so every entry needs at
        // least three strings.
        for(int i=0;i<list.Count;i++)
        {
            GameObject obj = (GameObject)Instantiate(Resources.Load("UI/RecordItemInfo"));
            obj.transform.Find("Name").GetComponent<Text>().text = list[i][0].ToString();
            obj.transform.Find("Time").GetComponent<Text>().text = list[i][1].ToString() ;
            obj.transform.Find("Price").GetComponent<Text>().text = list[i][2].ToString();
            // Passing false keeps the prefab's local layout instead of its world position, so the
            // row lines up inside the Content container.
            obj.transform.SetParent(recordItemParent, false);
            listGo.Add(obj);
        }
        // Waiting on the nested coroutine means Close runs only after the texture is set or the
        // error is logged.
        yield return StartCoroutine(GetTexture(itemCode.Image));
        WaitPanel.Instance.Close();
    }

    //更新出价记录
    void updateValue(AuctionItemInfoCode itemCode)
    {
        // Adds rows after any that already exist. Execute clears the old ones before calling this.
        List<List<string>> list = itemCode.PriceList;
        for (int i = 0; i < list.Count; i++)
        {
            GameObject obj = (GameObject)Instantiate(Resources.Load("UI/RecordItemInfo"));
            obj.transform.Find("Name").GetComponent<Text>().text = list[i][0].ToString();
            obj.transform.Find("Time").GetComponent<Text>().text = list[i][1].ToString();
            obj.transform.Find("Price").GetComponent<Text>().text = list[i][2].ToString();
            obj.transform.SetParent(recordItemParent, false);
            listGo.Add(obj);
        }
    }
    IEnumerator GetTexture(string url)
    {
        WWW request = new WWW(url);
        yield return request;
        // On error the image keeps whatever texture it already had, and only the log shows the
        // failure.
        if (request.error != null)
        {
            Debug.LogError(request.error);
        }
        else
        {
            itemImage.texture = request.texture;
        }
    }

    private void addListener()
    {
        backBtn.onClick.AddListener(click_BackBtn);
        auctionBtn.onClick.AddListener(click_AuctionBtn);
    }

    private void removeListener()
    {
        backBtn.onClick.RemoveListener(click_BackBtn);
        auctionBtn.onClick.RemoveListener(click_AuctionBtn);
    }

    private void click_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }
    //点击出价
    private void click_AuctionBtn()
    {
        ClickAnim(auctionBtn);
        
        // The bid is sent as the raw field text, with no parsing here. The field is then emptied,
        // so the next bid starts blank.
        Dispatch(AreaCode.WWW, WWWEvent.UpdateAuctionItemInfo, priceField.text);
        priceField.text = null;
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

    private void playForward()
    {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
    }

    private void playBack()
    {
        // Schedules the method named active after Duration, while the header slides up to y 110.
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
    }

    IEnumerator prompClose()
    {
        // The prompt stays for three seconds, then gets the same resets that OnDisable applies.
        yield return new WaitForSeconds(3);
        GameTool.Panel_AnimScale(auctionPromp, false);
        priceField.text = null;
        auctionBtn.enabled = true;
    }
}
