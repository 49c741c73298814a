/*
 * Shows purchase history in three tabs: won, lost and ongoing. Each tab's list arrives as a
 * QiangGouInfoModel through its own UI event. A coroutine then instantiates one row per item under
 * that tab's Content, fills in the texts, starts an image download and wires a click that opens
 * ShowNumsPanel with the item's numbers. Tabs are switched through CanvasGroup visibility rather
 * than activation, so rows can be built into hidden tabs. Each activation resets to the won tab,
 * and each deactivation destroys every row, so the lists must be sent again after the panel
 * reopens.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 充值历史
/// </summary>
public class PurChaseHistoryPanel : UIBase
{
    /// <summary>
    /// 顶部栏
    /// </summary>
    private RectTransform upBg;

    /// <summary>
    /// 返回
    /// </summary>
    private Button backBtn;

    /// <summary>
    /// 成功按键
    /// </summary>
    private Button sucBtn;
    /// <summary>
    /// 失败按键
    /// </summary>
    private Button failBtn;
    /// <summary>
    /// 进行按键
    /// </summary>
    private Button ingBtn;

    /// <summary>
    /// 成功物品父物体
    /// </summary>
    private Transform sucParent;
    /// <summary>
    /// 失败物品父物体
    /// </summary>
    private Transform failParent;
    /// <summary>
    /// 进行物品父物体
    /// </summary>
    private Transform ingParent;

    /// <summary>
    /// 成功页面
    /// </summary>
    private GameObject sucGo;
    /// <summary>
    /// 失败页面
    /// </summary>
    private GameObject failGo;
    /// <summary>
    /// 进行页面
    /// </summary>
    private GameObject ingGo;

    /// <summary>
    /// Every instantiated row is recorded here per tab so OnDisable can destroy it.
    /// </summary>
    private List<GameObject> sucList = new List<GameObject>();
    private List<GameObject> failList = new List<GameObject>();
    private List<GameObject> ingList = new List<GameObject>();


    /// <summary>
    /// Events GetSucItem, GetFailItem and GetIngItem carry the won, lost and ongoing lists.
    /// </summary>
    private void Awake()
    {
        //成功、失败、进行中消息
        Bind(UIEvent.GetSucItem, UIEvent.GetFailItem, UIEvent.GetIngItem);

        // Children are found by path; a changed hierarchy makes Find return null and the next call
        // throws.
        upBg = base.transform.Find("UpBg").GetComponent<RectTransform>();

        backBtn = base.transform.Find("UpBg/BackBtn").GetComponent<Button>();
        sucBtn = base.transform.Find("EditorBg/SucBtn").GetComponent<Button>();
        failBtn = base.transform.Find("EditorBg/FailBtn").GetComponent<Button>();
        ingBtn = base.transform.Find("EditorBg/IngBtn").GetComponent<Button>();

        sucParent = base.transform.Find("SucBg/Content");
        failParent = base.transform.Find("FailBg/Content");
        ingParent = base.transform.Find("UnderWayBg/Content");

        sucGo = base.transform.Find("SucBg").gameObject;
        failGo = base.transform.Find("FailBg").gameObject;
        ingGo = base.transform.Find("UnderWayBg").gameObject;
    }


    void Start()
    {
        addListener();
    }

    /// <summary>
    /// Each event starts its own coroutine, so a second event of the same kind appends rows after
    /// the existing ones instead of replacing them.
    /// </summary>
    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.GetSucItem:
                StartCoroutine(addSucItem((QiangGouInfoModel)message));
                break;
            case UIEvent.GetFailItem:
                StartCoroutine(addFailItem((QiangGouInfoModel)message));
                break;
            case UIEvent.GetIngItem:
                StartCoroutine(addIngItem((QiangGouInfoModel)message));
                break;
        }
    }
    /// <summary>
    /// OnEnable runs each time the panel object becomes active, which restores the won tab after
    /// every reopening.
    /// </summary>
    void OnEnable()
    {
        init();
    }

    /// <summary>
    /// 退出重置状态
    /// </summary>
    void init()
    {
        // The won-tab click handler is reused, so the reset also plays that button's click
        // animation.
        click_SucBtn();

    }

    /// <summary>
    /// 添加监听
    /// </summary>
    private void addListener()
    {
        backBtn.onClick.AddListener(click_BackBtn);
        sucBtn.onClick.AddListener(click_SucBtn);
        failBtn.onClick.AddListener(click_FailBtn);
        ingBtn.onClick.AddListener(click_IngBtn);
    }

    /// <summary>
    /// 移除监听
    /// </summary>
    private void removeListener()
    {
        backBtn.onClick.RemoveListener(click_BackBtn);
        sucBtn.onClick.RemoveListener(click_SucBtn);
        failBtn.onClick.RemoveListener(click_FailBtn);
        ingBtn.onClick.RemoveListener(click_IngBtn);
    }

    IEnumerator addSucItem(QiangGouInfoModel model)
    {
        // Rows are built one frame after the event arrives.
        yield return 0;
        List<QiangGouItemModel> list = model.ItemList;
        for (int i = 0; i < list.Count; i++)
        {
            // SetParent with false keeps the prefab's local layout instead of preserving its world
            // position.
            GameObject go = Instantiate(Resources.Load("UI/Item/QianggouSucItem")) as GameObject;
            go.transform.SetParent(sucParent, false);
            // The image loads in a separate coroutine, so the row shows its texts before its
            // picture.
            StartCoroutine(getTexture(go, list[i].ItemSpriteUrl));
            go.transform.Find("ItemInfoText").GetComponent<Text>().text = list[i].ItemName;
            go.transform.Find("NumText").GetComponent<Text>().text = "幸运号：" + list[i].WinningNum;
            // Trim(',') strips only leading and trailing commas: ",12,15," becomes "12,15".
            go.transform.Find("NumBtn").GetComponent<Text>().text = list[i].AllNums.Trim(',');
            go.transform.Find("ValueAndTimeText").GetComponent<Text>().text = list[i].ItemPrice + " WES  " + list[i].ItemTime;

            Button numBtn = go.GetComponent<Button>();
            // Values are copied into per-iteration locals so each row's delegate captures its own
            // item, not the loop index.
            string winningNum = list[i].WinningNum;
            string nums = list[i].AllNums;
            string name = list[i].ItemName;
            numBtn.onClick.AddListener(delegate ()
            {
                ClickAnim(numBtn);
                QiangGouItemModel model1 = new QiangGouItemModel();
                model1.WinningNum = winningNum;
                model1.AllNums = nums;
                model1.ItemName = name;
                // The numbers panel is pushed first, then the item's data is dispatched to it.
                UIManager.Instance.PushPanel(UIPanelType.ShowNumsPanel);
                this.Dispatch(AreaCode.UI, UIEvent.ShowNumsInfo, model1);
            });

            int id = list[i].OrdersId;
            // ItemState 0 keeps the prefab's deliver button and wires it to a delivery request.
            // States 1, 2 and 3 show a disabled deliver button labelled shipped (teal), redeemed
            // (grey) and not shipped (teal). Any other value leaves the prefab as it is.
            switch (list[i].ItemState)
            {
                case 0:
                    go.transform.Find("CheckBtn").gameObject.SetActive(false);
                    Button deliverBtn = go.transform.Find("DeliverBtn").GetComponent<Button>();
                    deliverBtn.onClick.AddListener(delegate ()
                    {
                        DeliverGoodsModel model2 = new DeliverGoodsModel();
                        // The request carries only the order id, with IsDelive set to 0.
                        model2.OrdersId = id;
                        model2.IsDelive = 0;
                        UIManager.Instance.PushPanel(UIPanelType.DeliverGoodsPanel);
                        this.Dispatch(AreaCode.UI, UIEvent.IsDeliveGoods, model2);
                    });
                    break;
                case 1:
                    // Disabling the row's Button keeps the row visible but stops it from opening
                    // the numbers panel in states 1 to 3.
                    go.GetComponent<Button>().enabled = false;
                    go.transform.Find("CheckBtn").gameObject.SetActive(false);
                    go.transform.Find("DeliverBtn").gameObject.SetActive(true);
                    go.transform.Find("DeliverBtn").GetComponent<Button>().enabled = false;
                    go.transform.Find("DeliverBtn").GetComponent<Image>().color = new Color(0, 0.8f, 0.8f, 1);
                    go.transform.Find("DeliverBtn/Text").GetComponent<Text>().text = "已发货";
                    break;
                case 2:
                    go.GetComponent<Button>().enabled = false;
                    go.transform.Find("CheckBtn").gameObject.SetActive(false);
                    go.transform.Find("DeliverBtn").gameObject.SetActive(true);
                    go.transform.Find("DeliverBtn").GetComponent<Button>().enabled = false;
                    go.transform.Find("DeliverBtn").GetComponent<Image>().color = new Color(0.4f, 0.4f, 0.4f, 1);
                    go.transform.Find("DeliverBtn/Text").GetComponent<Text>().text = "已兑换";
                    break;
                case 3:
                    go.GetComponent<Button>().enabled = false;
                    go.transform.Find("CheckBtn").gameObject.SetActive(false);
                    go.transform.Find("DeliverBtn").gameObject.SetActive(true);
                    go.transform.Find("DeliverBtn").GetComponent<Button>().enabled = false;
                    go.transform.Find("DeliverBtn").GetComponent<Image>().color = new Color(0, 0.8f, 0.8f, 1);
                    go.transform.Find("DeliverBtn/Text").GetComponent<Text>().text = "未发货";
                    break;
            }
            sucList.Add(go);
        }
    }

    IEnumerator addFailItem(QiangGouInfoModel model)
    {
        yield return 0;
        List<QiangGouItemModel> list = model.ItemList;
        for (int i = 0; i < list.Count; i++)
        {
            // Lost rows reuse the won-row prefab, with both action buttons hidden.
            GameObject go = Instantiate(Resources.Load("UI/Item/QianggouSucItem")) as GameObject;
            go.transform.SetParent(failParent, false);
            StartCoroutine(getTexture(go, list[i].ItemSpriteUrl));
            go.transform.Find("ItemInfoText").GetComponent<Text>().text = list[i].ItemName;
            go.transform.Find("NumText").GetComponent<Text>().text = "幸运号：" + list[i].WinningNum;
            go.transform.Find("NumBtn").GetComponent<Text>().text = list[i].AllNums.Trim(',');
            go.transform.Find("ValueAndTimeText").GetComponent<Text>().text = list[i].ItemPrice + " WES  " + list[i].ItemTime;
            go.transform.Find("CheckBtn").gameObject.SetActive(false);
            go.transform.Find("DeliverBtn").gameObject.SetActive(false);

            Button numBtn = go.GetComponent<Button>();
            string winningNum = list[i].WinningNum;
            string nums = list[i].AllNums;
            string name = list[i].ItemName;
            numBtn.onClick.AddListener(delegate ()
            {
                ClickAnim(numBtn);
                QiangGouItemModel model1 = new QiangGouItemModel();
                model1.WinningNum = winningNum;
                model1.AllNums = nums;
                model1.ItemName = name;
                UIManager.Instance.PushPanel(UIPanelType.ShowNumsPanel);
                this.Dispatch(AreaCode.UI, UIEvent.ShowNumsInfo, model1);
            });
            failList.Add(go);
        }
    }

    IEnumerator addIngItem(QiangGouInfoModel model)
    {
        yield return 0;
        List<QiangGouItemModel> list = model.ItemList;
        for (int i = 0; i < list.Count; i++)
        {
            // Ongoing rows use their own prefab, which has a progress bar and no winning number.
            GameObject go = Instantiate(Resources.Load("UI/Item/UnderWayItem")) as GameObject;
            go.transform.SetParent(ingParent, false);
            StartCoroutine(getTexture(go, list[i].ItemSpriteUrl));
            go.transform.Find("ItemInfoText").GetComponent<Text>().text = list[i].ItemName;
            go.transform.Find("NumBg/NumBtn").GetComponent<Text>().text = list[i].AllNums.Trim(',');
            go.transform.Find("PriceText").GetComponent<Text>().text = "价值： " + list[i].ItemPrice + "  WES";
            // Progress is used as a fraction: 0.5 fills half the bar and the text shows "50%".
            go.transform.Find("SliderBg/Slider").GetComponent<Image>().fillAmount = list[i].Progress;
            go.transform.Find("ProgressText").GetComponent<Text>().text = "拼团进度： " + list[i].Progress * 100 + "%";

            Button numBtn = go.GetComponent<Button>();
            string nums = list[i].AllNums;
            string name = list[i].ItemName;
            numBtn.onClick.AddListener(delegate ()
            {
                ClickAnim(numBtn);
                // No WinningNum is set, because ongoing items have none.
                QiangGouItemModel model1 = new QiangGouItemModel();
                model1.AllNums = nums;
                model1.ItemName = name;
                UIManager.Instance.PushPanel(UIPanelType.ShowNumsPanel);
                this.Dispatch(AreaCode.UI, UIEvent.ShowNumsInfo, model1);
            });
            ingList.Add(go);
        }
    }

    /// <summary>
    /// 获取图片
    /// </summary>
    IEnumerator getTexture(GameObject item, string url)
    {
        // The texture is applied only if the download succeeds; the WWW is disposed on both paths.
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("图片加载失败");
        }
        else
        {
            item.transform.Find("ItemSprite").GetComponent<RawImage>().texture = www.texture;
        }
        www.Dispose();
    }

    /// <summary>
    /// A hidden tab gets alpha 0 and neither takes input nor blocks raycasts, but its GameObject
    /// stays active.
    /// </summary>
    private void setCanvasGroup(CanvasGroup group, bool b)
    {
        if (!b)
        {
            group.alpha = 0;
        }
        else
        {
            group.alpha = 1;
        }
        group.interactable = b;
        group.blocksRaycasts = b;
    }

    private void click_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }

    private void click_SucBtn()
    {
        ClickAnim(sucBtn);
        // Each page root needs a CanvasGroup, or GetComponent returns null and setCanvasGroup
        // throws.
        setCanvasGroup(sucGo.GetComponent<CanvasGroup>(), true);
        setCanvasGroup(failGo.GetComponent<CanvasGroup>(), false);
        setCanvasGroup(ingGo.GetComponent<CanvasGroup>(), false);

        // The selected tab shows its "Image" child and a black label; the other two hide it and
        // turn grey (0.52).
        sucBtn.transform.Find("Image").gameObject.SetActive(true);
        failBtn.transform.Find("Image").gameObject.SetActive(false);
        ingBtn.transform.Find("Image").gameObject.SetActive(false);
        sucBtn.GetComponent<Text>().color = Color.black;
        failBtn.GetComponent<Text>().color = new Color(0.52f,0.52f,0.52f,1);
        ingBtn.GetComponent<Text>().color = new Color(0.52f, 0.52f, 0.52f, 1);
    }

    private void click_FailBtn()
    {
        ClickAnim(failBtn);
        setCanvasGroup(sucGo.GetComponent<CanvasGroup>(), false);
        setCanvasGroup(failGo.GetComponent<CanvasGroup>(), true);
        setCanvasGroup(ingGo.GetComponent<CanvasGroup>(), false);

        sucBtn.transform.Find("Image").gameObject.SetActive(false);
        failBtn.transform.Find("Image").gameObject.SetActive(true);
        ingBtn.transform.Find("Image").gameObject.SetActive(false);
        sucBtn.GetComponent<Text>().color = new Color(0.52f, 0.52f, 0.52f, 1);
        failBtn.GetComponent<Text>().color = Color.black;
        ingBtn.GetComponent<Text>().color = new Color(0.52f, 0.52f, 0.52f, 1);
    }

    private void click_IngBtn()
    {
        ClickAnim(ingBtn);
        setCanvasGroup(sucGo.GetComponent<CanvasGroup>(), false);
        setCanvasGroup(failGo.GetComponent<CanvasGroup>(), false);
        setCanvasGroup(ingGo.GetComponent<CanvasGroup>(), true);

        sucBtn.transform.Find("Image").gameObject.SetActive(false);
        failBtn.transform.Find("Image").gameObject.SetActive(false);
        ingBtn.transform.Find("Image").gameObject.SetActive(true);
        sucBtn.GetComponent<Text>().color = new Color(0.52f, 0.52f, 0.52f, 1);
        failBtn.GetComponent<Text>().color = new Color(0.52f, 0.52f, 0.52f, 1);
        ingBtn.GetComponent<Text>().color = Color.black;
    }

    ///页面动画
    public override void OnEnter()
    {
        playForward();
    }

    /// <summary>
    /// Pause and resume leave the panel as it is, so it stays visible under panels pushed from a
    /// row, such as ShowNumsPanel.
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

    private void playForward()
    {
        base.gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0,0,0));
    }

    /// <summary>
    /// The top bar slides to y=110 while "active" waits Duration seconds.
    /// </summary>
    private void playBack()
    {
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
        base.Invoke("active", base.Duration);
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame; Clear empties the list at once so the same
    /// rows are not destroyed twice.
    /// </summary>
    private void destory(List<GameObject> list)
    {
        if (list.Count == 0)
        {
            return;
        }
        for(int i = 0; i < list.Count; i++)
        {
            Destroy(list[i]);
        }
        list.Clear();
    }

    /// <summary>
    /// Deactivation also stops every coroutine started on this panel, including row building and
    /// image downloads still in progress.
    /// </summary>
    void OnDisable()
    {
        destory(sucList);
        destory(failList);
        destory(ingList);
    }
}
