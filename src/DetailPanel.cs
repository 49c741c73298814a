/*
 * Shows one flash-sale item. Execute receives the parsed QiangGouItemModel, and LoadInfo keeps the
 * wait overlay up while showItemInfo fills in the name, value, sold, total and remaining counts
 * and the progress bar, then downloads the picture. showItemInfo also stores the item id, which
 * click_ShopBtn sends with the chosen quantity when the buy button is pressed. The top bar slides
 * in on enter and out on exit. Pause and resume do nothing, so the panel stays where it is while
 * another panel is pushed over it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Detail view for one flash-sale item. It fills itself from UIEvent.GetQiangGouItemInfo and sends
/// purchase requests to the WWW area as WWWEvent.GetRandNums.
/// </summary>
public class DetailPanel : UIBase
{
    RectTransform upBg;
    Button backBtn;
    RawImage itemSprite;
    Texture itemTexture;
    Text itemInfoText;
    Text itemPriceText;

    Image slider;
    Text progressText;
    Text alreadyText;
    Text allText;
    Text residueText;

    Button subBtn;
    Button sumBtn;
    Text numText;
    Button shopBtn;
    /// <summary>
    /// Quantity mirrored in numText; it is reset to 1 for each new item.
    /// </summary>
    int count = 1;
    int residueCount = 1;
    Text NeliNumEachText;
    /// <summary>
    /// Stays -1 until the first item info arrives; click_ShopBtn sends whatever value it holds at
    /// the time.
    /// </summary>
    int goodsId = -1;

    private void Awake()
    {
        // GetQiangGouItemInfo reaches this panel from DetailWWW once the item data has been parsed.
        Bind(UIEvent.GetQiangGouItemInfo);

        upBg = (RectTransform)transform.Find("UpBg");
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();

        itemSprite = transform.Find("Bg/ItemSpriteBg/ItemSprite").GetComponent<RawImage>();
        itemInfoText = transform.Find("Bg/ItemInfoText").GetComponent<Text>();
        itemPriceText = transform.Find("Bg/PriceText").GetComponent<Text>();

        slider = transform.Find("Bg/SliderBg/Slider").GetComponent<Image>();
        progressText = transform.Find("Bg/ProgressText").GetComponent<Text>();
        alreadyText = transform.Find("Bg/AlreadyText").GetComponent<Text>();
        allText = transform.Find("Bg/AllText").GetComponent<Text>();
        residueText = transform.Find("Bg/ResidueText").GetComponent<Text>();

        subBtn = transform.Find("Bg/NeiliNumBg/SubBtn").GetComponent<Button>();
        sumBtn = transform.Find("Bg/NeiliNumBg/SumBtn").GetComponent<Button>();
        numText = transform.Find("Bg/NeiliNumBg/NumText").GetComponent<Text>();
        shopBtn = transform.Find("Bg/ShopBtn").GetComponent<Button>();
        NeliNumEachText = transform.Find("Bg/NeiliNumBg/Text").GetComponent<Text>();
    }

    void Start()
    {
        // Runs after Awake, so every button found there is assigned before its listener is
        // attached.
        addListener();
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.GetQiangGouItemInfo:
                // The message must be a QiangGouItemModel; any other type fails the cast.
                StartCoroutine(LoadInfo((QiangGouItemModel)message));
                break;
        }
    }

    IEnumerator LoadInfo(QiangGouItemModel model)
    {
        WaitPanel.Instance.Open();
        // Waiting on the nested coroutine keeps the overlay open until the picture download has
        // also finished, whether it succeeds or fails.
        yield return StartCoroutine(showItemInfo(model));
        WaitPanel.Instance.Close();
    }

    IEnumerator showItemInfo(QiangGouItemModel model)
    {
        itemInfoText.text = model.ItemName;
        itemPriceText.text = "价值：" + model.ItemPrice + " WES";

        // Progress is a 0–1 fraction, so 0.75 shows as 75% and fills three quarters of the bar.
        progressText.text = model.Progress * 100 + "%";
        alreadyText.text = model.AlreadyCount.ToString();
        allText.text = model.AllCount.ToString();
        residueText.text = model.ResidueCount.ToString();
        slider.fillAmount = model.Progress;

        goodsId = model.Id;
        residueCount = model.ResidueCount;
        // Each new item starts the quantity at 1, so click_ShopBtn sends 1 unless numText is
        // changed.
        count = 1;
        numText.text = count.ToString();
        // Num is the per-share figure from the server; with Num 5 the label shows 5 after the
        // asterisk.
        NeliNumEachText.text = " *" + model.Num.ToString() + "WES/份";

        yield return StartCoroutine(getTexture(model.ItemSpriteUrl));
    }

    IEnumerator getTexture(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        // On failure the previous picture stays on screen and a prompt shows the error text.
        if (www.error != null)
        {
            Debug.LogError("抢购单品详情图片：" + www.error);
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "抢购单品详情图片加载失败！" + www.error);
        }
        else
        {
            // The previous item's picture is destroyed once the next one replaces it.
            if (itemTexture != null) Destroy(itemTexture);
            itemTexture = www.texture;
            itemSprite.texture = itemTexture;
        }
        // Disposed on both paths, once the result has been used.
        www.Dispose();
    }

    void addListener()
    {
        shopBtn.onClick.AddListener(click_ShopBtn);

        backBtn.onClick.AddListener(clic_BackBtn);
    }

    void removeListener()
    {
        shopBtn.onClick.RemoveListener(click_ShopBtn);

        backBtn.onClick.RemoveListener(clic_BackBtn);
    }

    void clic_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }

    void click_ShopBtn()
    {
        ClickAnim(shopBtn);
        // The RandNumPanel is pushed before the request is dispatched, so it is already on the
        // stack when the request goes out.
        UIManager.Instance.PushPanel(UIPanelType.RandNumPanel);

        QiangGouItemModel qgModel = new QiangGouItemModel();
        qgModel.Id = goodsId;
        // Reads the quantity back from the label; int.Parse throws if the label does not hold a
        // whole number.
        qgModel.Count = int.Parse(numText.text);
        Dispatch(AreaCode.WWW, WWWEvent.GetRandNums, qgModel);
    }

    public override void OnEnter()
    {
        playForward();
    }

    /// <summary>
    /// Left empty, so a panel pushed on top, such as RandNumPanel, covers this one without moving
    /// it.
    /// </summary>
    public override void OnPause()
    {
    }

    public override void OnResume()
    {
    }

    public override void OnExit()
    {
        playBack();
    }

    void playForward()
    {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
    }

    void playBack()
    {
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
        // The top bar slides 110 units up first, and active is called only after Duration so the
        // move can play.
        Invoke("active", Duration);
    }
}
