/*
 * Shows two scrolling lists built from List<MijiCode> messages, one for finished items and one for
 * in-progress items, with two tab buttons choosing which list is on screen. Execute hands each
 * message to a coroutine. That coroutine instantiates a prefab per item under the matching Content
 * parent and fills its name and count labels. It then downloads each item's image in turn while a
 * wait panel is open. A per-frame coroutine reads the isOverBtn flag set by the tabs and slides
 * the two list rects so the chosen one sits at x 0, and OnDisable destroys the built items and
 * empties all four lists.
 */
using LitJson;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyMijiPanel : UIBase {

    private Button overBtn;
    private RectTransform upBg;
    private GameObject OverBtnbg;

    private Button ingBtn;
    private GameObject ingBtnbg;

    private Transform mijiParent;
    private Transform ingMijiParent;

    private Button backBtn;

    private RectTransform overMijiRect;
    private RectTransform ingMijiRect;



    /// <summary>
    /// URLs and item objects are kept in parallel lists: index i of listTextureUrl belongs to
    /// listGo[i], and GetTexture relies on this to pair each download with its item.
    /// </summary>
    private List<string> listTextureUrl = new List<string>();
    private List<GameObject> listGo = new List<GameObject>();

    /// <summary>
    /// The same index pairing holds for the in-progress list.
    /// </summary>
    private List<string> listIngMijiTextureUrl = new List<string>();
    private List<GameObject> listIngMiji = new List<GameObject>();

    private Image Bg;
    /// <summary>
    /// This is false by default, so the in-progress list is shown until the finished tab is
    /// pressed.
    /// </summary>
    private bool isOverBtn;
    
    void Awake()
    {
        // Bind lists the two event codes that Execute switches on.
        Bind(UIEvent.OverMijiInfo
           , UIEvent.IngMijiInfo
           );

        Bg = transform.Find("Bg").GetComponent<Image>();
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        overBtn = transform.Find("Image/OverBtn").GetComponent<Button>();
        ingBtn = transform.Find("Image/IngBtn").GetComponent<Button>();

        OverBtnbg = transform.Find("Image/OverBtn/Image").gameObject;
        ingBtnbg = transform.Find("Image/IngBtn/Image").gameObject;

        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();


        // These are the Content children of each list background; created items are parented here
        // so they scroll with their list.
        mijiParent = transform.Find("MijiBg/Content").transform;
        ingMijiParent = transform.Find("IngMijiBg/Content").transform;

        // The list backgrounds themselves are what changeMessage slides sideways.
        overMijiRect = transform.Find("MijiBg").GetComponent<RectTransform>();
        ingMijiRect = transform.Find("IngMijiBg").GetComponent<RectTransform>();
    }

    void Start()
    {
        addListener();
        StartCoroutine(ChangeMessage());
    }

    void OnEnable()
    {
        StartCoroutine(ChangeMessage());
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.OverMijiInfo:
                // The cast expects a List<MijiCode>; any other message type throws
                // InvalidCastException here.
                StartCoroutine(createMiji((List<MijiCode>)message));
                break;
            case UIEvent.IngMijiInfo:
                StartCoroutine(createIngMiji((List<MijiCode>)message));
                break;
            default:
                break;
        }
    }

    private void addListener()
    {
        overBtn.onClick.AddListener(click_OverBtn);
        ingBtn.onClick.AddListener(click_IngBtn);
        backBtn.onClick.AddListener(click_BackBtn);
    }

    private void removeListener()
    {
        overBtn.onClick.RemoveListener(click_OverBtn);
        ingBtn.onClick.RemoveListener(click_IngBtn);
        backBtn.onClick.RemoveListener(click_BackBtn);
    }

    /// <summary>
    /// The tabs only set the flag; the ChangeMessage loop applies the slide on its next frame.
    /// </summary>
    private void click_OverBtn()
    {
        GameTool.Button_AnimScale(overBtn);
        Dispatch(AreaCode.AUDIO, AudioEvent.AUDIO_BUTTON, "Button_01");
        isOverBtn = true;
    }

    private void click_IngBtn()
    {
        GameTool.Button_AnimScale(ingBtn);
        Dispatch(AreaCode.AUDIO, AudioEvent.AUDIO_BUTTON, "Button_01");
        isOverBtn = false;
    }

    private void click_BackBtn()
    {
        GameTool.Button_AnimScale(backBtn);
        Dispatch(AreaCode.AUDIO, AudioEvent.AUDIO_BUTTON, "Button_01");
        UIManager.Instance.PopPanel();
    }

    /// <summary>
    /// Runs for as long as the object is active and yields one frame between calls, so
    /// changeMessage reapplies the current tab every frame.
    /// </summary>
    IEnumerator ChangeMessage()
    {
        while (true)
        {
            yield return 0;
            changeMessage();
        }
    }

    void changeMessage()
    {
        // With isOverBtn false, the in-progress rect goes to x 0 and the finished rect to x -720
        // on the left. With it true, the finished rect goes to 0 and the in-progress rect to +720
        // on the right, so the two always sit 720 units apart.
        if (!isOverBtn)
        {
            GameTool.Rect_AnimMove(ingMijiRect, new Vector3(0, 0, 0));
            GameTool.Rect_AnimMove(overMijiRect, new Vector3(-720, 0, 0));

            ingBtnbg.SetActive(true);
            OverBtnbg.SetActive(false);
        }
        else
        {
            GameTool.Rect_AnimMove(overMijiRect, new Vector3(0, 0, 0));
            GameTool.Rect_AnimMove(ingMijiRect, new Vector3(720, 0, 0));

            ingBtnbg.SetActive(false);
            OverBtnbg.SetActive(true);
        }
    }

    public override void OnEnter()
    {
        playForward();
    }

    public override void OnPause()
    {
        GameTool.BG_AnimColor(Bg, true);
    }

    public override void OnResume()
    {
        GameTool.BG_AnimColor(Bg, false);
    }

    public override void OnExit()
    {
        playBack();
    }

    /// <summary>
    /// Activates first so the top bar is visible while it slides to y 0.
    /// </summary>
    private void playForward()
    {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
    }
    private void playBack()
    {
        // Schedules a call to the method named active after Duration seconds while the top bar
        // slides up to y 110.
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
    }

    void OnDisable()
    {
        // Destroying the items and clearing the URL lists together keeps the parallel lists the
        // same length, so the next message starts pairing from index 0.
        removeList(listGo);
        removeList(listIngMiji);

        listIngMijiTextureUrl.Clear();
        listTextureUrl.Clear();
    }

    private void removeList(List<GameObject> list)
    {
        for (int a = 0; a < list.Count; a++)
        {
            Destroy(list[a]);
        }
        list.Clear();
    }

    /// <summary>
    /// Opens the wait panel and yields one frame before building anything. For each item it loads
    /// the OverMiji prefab, fills Name and CountBg/Count, and records the image URL. An empty list
    /// still opens and then closes the wait panel.
    /// </summary>
    private IEnumerator createMiji(List<MijiCode> itemList)
    {
        WaitPanel.Instance.Open();
        yield return 0;
        for (int a = 0; a < itemList.Count; a++)
        {
            GameObject mijiGo = Instantiate(Resources.Load("UI/OverMiji") as GameObject);

            mijiGo.transform.Find("Name").GetComponent<Text>().text = itemList[a].MijiName.ToString();
            // The count is followed by a fixed suffix string.
            mijiGo.transform.Find("CountBg/Count").GetComponent<Text>().text = itemList[a].MijiCount.ToString() + " 本";

            // Passing false for worldPositionStays keeps the prefab's local layout instead of
            // preserving its world position under the new parent.
            mijiGo.transform.SetParent(mijiParent, false);

            listTextureUrl.Add(itemList[a].ImageUrl.ToString());//加载图片
            listGo.Add(mijiGo);
        }

        // Waiting on the nested coroutine keeps the wait panel open until every request over
        // listGo has finished, including items still left from earlier messages since the last
        // disable.
        yield return StartCoroutine(GetTexture(listGo, listTextureUrl));

        WaitPanel.Instance.Close();
    }


    private IEnumerator createIngMiji(List<MijiCode> itemList)
    {
        WaitPanel.Instance.Open();
        yield return 0;
        for (int a = 0; a < itemList.Count; a++)
        {
            GameObject mijiGo = Instantiate(Resources.Load("UI/IngMiji") as GameObject);

            mijiGo.transform.Find("Name").GetComponent<Text>().text = itemList[a].MijiName.ToString();
            mijiGo.transform.Find("CountBg/Count").GetComponent<Text>().text = itemList[a].MijiCount.ToString() + " 本";
            mijiGo.transform.SetParent(ingMijiParent, false);

            listIngMijiTextureUrl.Add(itemList[a].ImageUrl.ToString());
            listIngMiji.Add(mijiGo);

            // A for loop's index is shared by all iterations, so a lambda reading itemList[a]
            // would see the final value of a; copying the item into par gives each button its own
            // MijiCode.
            MijiCode par = itemList[a];  //这里调用了临时变量

            // The progress panel is pushed first, and the selected item is dispatched on the UI
            // area afterwards.
            mijiGo.GetComponent<Button>().onClick.AddListener(() => {
                ClickAnim(mijiGo.GetComponent<Button>());
                // 进入修炼页面
                UIManager.Instance.PushPanel(UIPanelType.XiulianJinduPanel);

                // 显示进度 
                Dispatch(AreaCode.UI, UIEvent.GetXiulianJindu, par);

            });

        }
        yield return StartCoroutine(GetTexture(listIngMiji, listIngMijiTextureUrl));
        WaitPanel.Instance.Close();
    }

    #region 加载实现
    /// <summary>
    /// Loads images one after another: each WWW request is awaited before the next starts, and
    /// result i goes to the ImageBg/Image RawImage of list[i]. A failed request is logged with its
    /// path and leaves that item without a texture, and the loop carries on.
    /// </summary>
    private IEnumerator GetTexture(List<GameObject> list, List<string> pathList)
    {
        for (int i = 0; i < list.Count; i++)
        {
            WWW w = new WWW(pathList[i]);
            yield return w;
            if (w.error != null)
            {
                Debug.LogError(w.error + "路径：" + pathList[i]);
            }
            else
            {
                list[i].transform.Find("ImageBg/Image").GetComponent<RawImage>().texture = w.texture;
            }
        }
    }
    #endregion
}
