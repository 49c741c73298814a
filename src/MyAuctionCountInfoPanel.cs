/*
 * Lists the player's auction items in two scrolling views: items still waiting to be shipped, and
 * items that are shipped, redeemed or pending. Two tab buttons slide between the views. A
 * ShowMyAuctionGoodsInfo_Suc message starts a coroutine that builds one prefab row per
 * AuctionCode, places it by shipping status and loads its picture before moving on to the next
 * item. The selected tab lives in isYesBtn; the tab clicks set it and a polling coroutine
 * re-applies it every frame. The UIBase lifecycle calls slide the top bar in and out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyAuctionCountInfoPanel : UIBase
{
    //初始化
    private Button yesBtn, noBtn, backBtn;
    private RectTransform yeBg, noBg, upBg;
    private Transform yesParent, noParent;

    /// <summary>
    /// Starts true, so the panel opens on the BG_Yes view.
    /// </summary>
    private bool isYesBtn = true;

    //生成的物体引用
    private List<GameObject> objList = new List<GameObject>();
    private List<GameObject> noObjeList = new List<GameObject>();

    private void Awake()
    {
        // A ShowMyAuctionGoodsInfo_Suc message must be a List<AuctionCode>, because Execute casts it
        // directly.
        Bind(UIEvent.ShowMyAuctionGoodsInfo_Suc, EventDefine.ChangeMyAuctionCountInfo);
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        yesBtn = transform.Find("Btn/yesBtn").GetComponent<Button>();
        noBtn = transform.Find("Btn/noBtn").GetComponent<Button>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        yeBg = transform.Find("BG_Yes").GetComponent<RectTransform>();
        noBg = transform.Find("BG_No").GetComponent<RectTransform>();
        yesParent = transform.Find("BG_Yes/View/Content");
        noParent = transform.Find("BG_No/View/Content");
    }

    private void Start()
    {
        // Handlers are attached here because Unity runs Start only once per component.
        addListener();
        StartCoroutine(ChangePanel());
    }

    private void OnEnable()
    {
        // Unity stops a behaviour's coroutines when its GameObject is deactivated, so each enable
        // restarts the per-frame tab loop.
        StartCoroutine(ChangePanel());
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.ShowMyAuctionGoodsInfo_Suc:
                // The field objList is passed as goList, and createItem also adds status "1" to
                // "3" rows to objList directly. Every placed row therefore ends up in this one
                // list, which OnDisable walks. Building runs as a coroutine, so rows appear one
                // per frame.
                StartCoroutine(CreateItem(objList, (List<AuctionCode>)message));
                break;
            case EventDefine.ChangeMyAuctionCountInfo:
                break;
        }
    }

    private void addListener()
    {
        yesBtn.onClick.AddListener(click_YesBtn);
        noBtn.onClick.AddListener(click_NoBtn);
        backBtn.onClick.AddListener(click_BackBtn);
    }

    private void removeListener()
    {
        yesBtn.onClick.RemoveListener(click_YesBtn);
        noBtn.onClick.RemoveListener(click_NoBtn);
        backBtn.onClick.RemoveListener(click_BackBtn);
    }

    private void click_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }

    private void click_YesBtn()
    {
        ClickAnim(yesBtn);
        isYesBtn = true;
    }

    private void click_NoBtn()
    {
        ClickAnim(noBtn);
        isYesBtn = false;
    }
    //图片动画控制
    private IEnumerator ChangePanel()
    {
        // Never ends on its own: it waits one frame, then re-applies the current tab, so a tab
        // click shows on the next frame.
        while (true)
        {
            yield return 0;
            changePanel();
        }
    }

    /// <summary>
    /// The selected view targets x 0 and the other targets 720 units off to the side: -720 for Yes
    /// when No is selected, +720 for No when Yes is selected. The Image child of the selected tab
    /// button marks it.
    /// </summary>
    private void changePanel()
    {
        if (isYesBtn != true)
        {
            GameTool.Rect_AnimMove(yeBg, new Vector3(-720, 0, 0));
            GameTool.Rect_AnimMove(noBg, new Vector3(0, 0, 0));
            yesBtn.transform.Find("Image").GetComponent<Image>().enabled = false;
            noBtn.transform.Find("Image").GetComponent<Image>().enabled = true;
        }
        else
        {
            GameTool.Rect_AnimMove(yeBg, new Vector3(0, 0, 0));
            GameTool.Rect_AnimMove(noBg, new Vector3(720, 0, 0));
            yesBtn.transform.Find("Image").GetComponent<Image>().enabled = true;
            noBtn.transform.Find("Image").GetComponent<Image>().enabled = false;
        }
    }

    private IEnumerator CreateItem(List<GameObject> goList, List<AuctionCode> list)
    {
        // The wait panel stays open until every row is built and every picture request has
        // finished, because the inner coroutine is awaited with yield return.
        WaitPanel.Instance.Open();
        yield return StartCoroutine(createItem(goList, list));
        WaitPanel.Instance.Close();
    }

    private IEnumerator createItem(List<GameObject> goList, List<AuctionCode> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // One frame passes before each row, so a list of 20 items takes at least 20 frames
            // plus each picture download.
            yield return 0;

            GameObject obj = GameObject.Instantiate(Resources.Load("UI/Item/MyAuctionGoodItem") as GameObject);
            obj.transform.Find("Name").GetComponent<Text>().text = list[i].Name;
            obj.transform.Find("Info").GetComponent<Text>().text = list[i].Jieshao;
            obj.transform.Find("Price").GetComponent<Text>().text = list[i].Price;
            obj.transform.Find("Time").GetComponent<Text>().text = list[i].EndTime;
            Text fahuo = obj.transform.Find("fahuoBg/Text").GetComponent<Text>();              // 发货
            Image fahuoBg = obj.transform.Find("fahuoBg").GetComponent<Image>();              // 发货背景
            string is_shipping = list[i].Is_shiping;               //物品状态   0 未发货 1 已发货 2 已兑换 3 等待发货
            string goodsUrl = list[i].GoodsUrl;                    //物品商品链接
            // This is the payload for UI event GetGoodsId, sent when a state-"0" item is tapped: the
            // auction id and a fixed "0".
            string[] str = new string[2];
            str[0] = list[i].Id.ToString();                        //拍卖编号
            str[1] = "0";

            // Status "0" rows go under noParent and stay clickable; "1", "2" and "3" go under
            // yesParent with their Button disabled. Any other value leaves the row instantiated
            // but without a parent and outside objList.
            if (is_shipping.Equals("0"))
            {
                obj.transform.SetParent(noParent, false);
                fahuo.text = "点击发货";
                fahuoBg.color = new Color(1f, 0.35f, 0.4f, 1.0f);                     //红色
                // obj, goodsUrl and str are declared inside the loop body, so each listener
                // captures its own row's values, not the last item's.
                obj.GetComponent<Button>().onClick.AddListener(
                    () =>
                    {
                        click_Btn(obj, goodsUrl);
                        Dispatch(AreaCode.UI, UIEvent.GetGoodsId, str);
                    }
                );
                goList.Add(obj);
            }
            if (is_shipping.Equals("1"))
            {
                obj.transform.SetParent(yesParent, false);
                fahuo.text = "已发货";
                fahuoBg.color = new Color(0.4f, 0.4f, 0.4f, 1.0f);                     //灰色
                obj.GetComponent<Button>().enabled = false;
                obj.GetComponent<Button>().enabled = false;

                objList.Add(obj);
            }
            if (is_shipping.Equals("2"))
            {
                obj.transform.SetParent(yesParent, false);
                fahuo.text = "已兑换";
                fahuoBg.color = new Color(0f, 0.8f, 0.8f, 1.0f);                     // 蓝色
                obj.GetComponent<Button>().enabled = false;

                objList.Add(obj);
            }
            if (is_shipping.Equals("3"))
            {
                obj.transform.SetParent(yesParent, false);
                fahuo.text = "待发货";
                fahuoBg.color = new Color(0f, 0.8f, 0.8f, 1.0f);                     // 蓝色
                obj.GetComponent<Button>().enabled = false;

                objList.Add(obj);
            }
            // Awaiting the download here makes pictures load one after another, in list order.
            yield return StartCoroutine(GetTexture(obj, list[i].Image));
        }
    }

    /// <summary>
    /// Animates the row's button and pushes the GetAddressList panel; the listener dispatches
    /// GetGoodsId only after this returns.
    /// </summary>
    private void click_Btn(GameObject obj, string goodsUrl)
    {
        ClickAnim(obj.GetComponent<Button>());
        UIManager.Instance.PushPanel(UIPanelType.GetAddressList);
    }

    private void OnDisable()
    {
        // Every built item is destroyed and the lists are emptied, so the next
        // ShowMyAuctionGoodsInfo_Suc builds the lists from scratch.
        for (int i = 0; i < objList.Count; i++)
        {
            Destroy(objList[i]);
        }
        for (int i = 0; i < noObjeList.Count; i++)
        {
            Destroy(noObjeList[i]);
        }
        noObjeList.Clear();
        objList.Clear();
    }

    private IEnumerator GetTexture(GameObject obj, string url)
    {
        // Requests the image at url with Unity's WWW class and waits until the request completes.
        WWW w = new WWW(url);
        yield return w;
        // On failure the error is logged and the row's GoodImage keeps its current texture.
        if (w.error != null)
        {
            Debug.LogError(w.error);
        }
        else
        {
            obj.transform.Find("GoodImage").GetComponent<RawImage>().texture = w.texture;
        }
    }

    public override void OnEnter()
    {
        // OnEnter and OnResume make the panel active and slide upBg to y 0; OnPause and OnExit
        // slide it to y 110.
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
        this.gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
    }

    private void playBack()
    {
        // Invoke calls the method named "active" on this component after Duration seconds, while
        // the upBg slide starts at once.
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
    }
}
