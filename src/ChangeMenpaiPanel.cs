/*
 * Lets the player choose one of five sects and previews that sect's character art for the player's
 * gender. Each sect button shows the man or woman image, highlights itself in green, and stores
 * both currentMenpaiType and menpaiSelect. The art prefabs are created on first use and cached in
 * dicObj. Showing one moves it to (0,200,0) and returns every other one to its recorded start
 * position, hidden. The confirm button sends the chosen sect as an int, and the shop button sends
 * the sect's name. The OpenShop event pushes the shop web panel and forwards its message.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChangeMenpaiPanel : UIBase
{
    /// <summary>
    /// One button per sect, in the same order that init adds them to btnList.
    /// </summary>
    private Button HBtn, JBtn, QBtn, WBtn, MBtn;
    private Button backBtn;
    private Button sureBtn;
    /// <summary>
    /// Set only by the IsGender event. Before that event it stays false, so the women's art is
    /// shown.
    /// </summary>
    private bool isMan;
    private RectTransform mijiRect;
    private Button shopBtn;
    private Button mijiBackBtn;
    private Transform parent;
    private RectTransform upBg;
    /// <summary>
    /// The value the confirm button sends, cast to int.
    /// </summary>
    private menpai menpaiSelect;

    /// <summary>
    /// Picks the sect name in dicMijiName that the shop button sends. OnDisable resets it to H.
    /// </summary>
    private MenpaiMijiType currentMenpaiType;

    /// <summary>
    /// The Resources path of each sect and gender prefab, filled once in init.
    /// </summary>
    Dictionary<MenpaiImageType, string> dicPath = new Dictionary<MenpaiImageType, string>();
    /// <summary>
    /// A cache of the art panels already created, so each prefab is instantiated at most once.
    /// </summary>
    Dictionary<MenpaiImageType, GameObject> dicObj = new Dictionary<MenpaiImageType, GameObject>();
    /// <summary>
    /// Each art panel's world position just after it was created. A panel is put back there when
    /// hidden, so its next move starts from the same place.
    /// </summary>
    Dictionary<GameObject, Vector3> dicInitPos = new Dictionary<GameObject, Vector3>();
    /// <summary>
    /// The buttons btnColorChange walks through to set one green and the rest white.
    /// </summary>
    List<Button> btnList = new List<Button>();
    /// <summary>
    /// The sect name the shop purchase request sends, keyed by currentMenpaiType.
    /// </summary>
    Dictionary<MenpaiMijiType, string> dicMijiName = new Dictionary<MenpaiMijiType, string>();

    private void Awake()
    {
        Bind(UIEvent.IsGender, UIEvent.OpenShop);
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        HBtn = transform.Find("BG/HBtn").GetComponent<Button>();
        JBtn = transform.Find("BG/JBtn").GetComponent<Button>();
        QBtn = transform.Find("BG/QBtn").GetComponent<Button>();
        WBtn = transform.Find("BG/WBtn").GetComponent<Button>();
        MBtn = transform.Find("BG/MBtn").GetComponent<Button>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        sureBtn = transform.Find("BG/SureBtn").GetComponent<Button>();
        parent = transform.Find("BG");
        mijiRect = transform.Find("RumenMijiPanel").GetComponent<RectTransform>();
        shopBtn = transform.Find("RumenMijiPanel/mijiBg/ShopBtn").GetComponent<Button>();
        mijiBackBtn = transform.Find("RumenMijiPanel/UpBg/BackBtn").GetComponent<Button>();

        // The default sect, so the confirm button works before any sect button is clicked.
        menpaiSelect = menpai.华山派;
    }

    private void Start()
    {
        addListener();
        // init must run before btnColorChange, since btnColorChange loops over btnList and an
        // empty list would highlight nothing.
        init();
        btnColorChange(HBtn);
    }
    private void OnDisable()
    {
        // Resets the highlight and the shop type, to match OnEnter's reset of menpaiSelect. The
        // art currently shown is left as it is.
        btnColorChange(HBtn);
        currentMenpaiType = MenpaiMijiType.H;
    }

    private void init()
    {
        // Dictionary.Add throws on a duplicate key, so init must run only once. Start calls it
        // once per component.
        dicPath.Add(MenpaiImageType.HM, "UI/Character/man/华山派");
        dicPath.Add(MenpaiImageType.HW, "UI/Character/women/华山派");
        dicPath.Add(MenpaiImageType.JM, "UI/Character/man/锦衣卫");
        dicPath.Add(MenpaiImageType.JW, "UI/Character/women/锦衣卫");
        dicPath.Add(MenpaiImageType.QM, "UI/Character/man/青城派");
        dicPath.Add(MenpaiImageType.QW, "UI/Character/women/青城派");
        dicPath.Add(MenpaiImageType.MM, "UI/Character/man/明教");
        dicPath.Add(MenpaiImageType.MW, "UI/Character/women/明教");
        dicPath.Add(MenpaiImageType.WW, "UI/Character/women/武当派");
        dicPath.Add(MenpaiImageType.WM, "UI/Character/man/武当派");

        btnList.Add(HBtn);
        btnList.Add(JBtn);
        btnList.Add(QBtn);
        btnList.Add(WBtn);
        btnList.Add(MBtn);

        dicMijiName.Add(MenpaiMijiType.H,"华山派");
        dicMijiName.Add(MenpaiMijiType.Q, "青城派");
        dicMijiName.Add(MenpaiMijiType.W, "武当派");
        dicMijiName.Add(MenpaiMijiType.J, "锦衣卫");
        dicMijiName.Add(MenpaiMijiType.M, "明教");

    }
    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.IsGender:
                // The message must be a bool, or the cast throws InvalidCastException.
                isMan = (bool)message;
                // Shows the 华山派 art for the new gender whichever sect button is highlighted.
                showImage(MenpaiImageType.HM, MenpaiImageType.HW);
                break;
            case UIEvent.OpenShop:
                // Pushes the shop panel first, then forwards the message text as a string with
                // OpenMenpaiMijiShop.
                UIManager.Instance.PushPanel(UIPanelType.ShopWebPanel);
                Dispatch(AreaCode.UI, UIEvent.OpenMenpaiMijiShop, message.ToString());
                break;
            default:
                break;
        }
    }

    private void addListener()
    {
        HBtn.onClick.AddListener(click_HBtn);
        JBtn.onClick.AddListener(click_JBtn);
        QBtn.onClick.AddListener(click_QBtn);
        WBtn.onClick.AddListener(click_WBtn);
        MBtn.onClick.AddListener(click_MBtn);
        sureBtn.onClick.AddListener(click_SureBtn);
        backBtn.onClick.AddListener(click_BackBtn);
        shopBtn.onClick.AddListener(click_ShopBtn);
        mijiBackBtn.onClick.AddListener(click_mijiBackBtn);
    }

    private void removeListener()
    {
        HBtn.onClick.RemoveListener(click_HBtn);
        JBtn.onClick.RemoveListener(click_JBtn);
        QBtn.onClick.RemoveListener(click_QBtn);
        WBtn.onClick.RemoveListener(click_WBtn);
        MBtn.onClick.RemoveListener(click_MBtn);
        backBtn.onClick.RemoveListener(click_BackBtn);
        sureBtn.onClick.RemoveListener(click_SureBtn);
        shopBtn.onClick.RemoveListener(click_ShopBtn);
        mijiBackBtn.onClick.RemoveListener(click_mijiBackBtn);
    }

    private void click_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }
    private void click_SureBtn()
    {
        ClickAnim(sureBtn);
        // Sends the enum's numeric value, not its name.
        Dispatch(AreaCode.WWW, WWWEvent.CreateMenpai, (int)menpaiSelect);
    }

    private void click_ShopBtn()
    {
        ClickAnim(shopBtn);
        // Throws KeyNotFoundException if currentMenpaiType is not one of the five keys added in
        // init.
        Dispatch(AreaCode.WWW, WWWEvent.ShopRumenMiji, dicMijiName[currentMenpaiType]);
    }

    private void click_mijiBackBtn()
    {
        ClickAnim(mijiBackBtn);
        // Shrinks the miji panel and slides the header back down to y 0.
        GameTool.Panel_AnimScale(mijiRect, false);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
    }
    #region 点击前往对应画面
    private void click_HBtn()
    {
        ClickAnim(HBtn); 
        showImage(MenpaiImageType.HM, MenpaiImageType.HW);
        btnColorChange(HBtn);

        currentMenpaiType = MenpaiMijiType.H;
        menpaiSelect = menpai.华山派;
    }

    private void click_JBtn()
    {
        ClickAnim(JBtn);
        showImage(MenpaiImageType.JM, MenpaiImageType.JW);
        btnColorChange(JBtn);

        currentMenpaiType = MenpaiMijiType.J;
        menpaiSelect = menpai.锦衣卫;
    }

    private void click_QBtn()
    {
        ClickAnim(QBtn);
        showImage(MenpaiImageType.QM, MenpaiImageType.QW);
        btnColorChange(QBtn);

        currentMenpaiType = MenpaiMijiType.Q;
        menpaiSelect = menpai.青城派;
    }

    private void click_WBtn()
    {
        ClickAnim(WBtn);
        showImage(MenpaiImageType.WM, MenpaiImageType.WW);
        btnColorChange(WBtn);

        currentMenpaiType = MenpaiMijiType.W;
        menpaiSelect = menpai.武当;

    }

    private void click_MBtn()
    {
        ClickAnim(MBtn);
        showImage(MenpaiImageType.MM, MenpaiImageType.MW);
        btnColorChange(MBtn);

        currentMenpaiType = MenpaiMijiType.M;
        menpaiSelect = menpai.明教;
    }
    #endregion

  #region 人物动画显示
    ///<summary>
    /// 显示图片
    /// </summary>
    private void showImage(MenpaiImageType manType,MenpaiImageType womenType)
    {
        // Any value other than true, including the default before IsGender arrives, picks the
        // women's art.
        if (isMan==false)
        {
            imageAnim(womenType, new Vector3(0,200,0));
        }
        else
        {
            imageAnim(manType, new Vector3(0,200,0));
        }
    }

    private GameObject GetPanel(MenpaiImageType type)
    {
        if (dicObj == null)
        {
            dicObj = new Dictionary<MenpaiImageType, GameObject>();
        }
        GameObject obj = null;
        // A panel already cached is returned as it is, at its current position.
        if (dicObj.TryGetValue(type, out obj))
        {
            return obj;
        }

        string path;
        if(dicPath.TryGetValue(type,out path))
        {
            GameObject panel = (GameObject)Instantiate(Resources.Load(path));
            panel.transform.SetParent(parent, false);
            // The position is recorded before any animation moves the panel, so it stays the true
            // start point.
            dicInitPos.Add(panel,panel.transform.position);
            dicObj.Add(type, panel);
            return panel;
        }
        // Reached only for a type with no path in dicPath. imageAnim reads obj right away, so
        // every type it is given must be in dicPath.
        return null;
    }

    private void imageAnim(MenpaiImageType type,Vector3 targetPos)
    {
        GameObject obj = GetPanel(type);
        if (!obj.activeSelf)
        {
            obj.SetActive(true); 
        }
        // Slides the chosen panel to the given target.
        GameTool.Rect_AnimMove(obj.GetComponent<RectTransform>(), targetPos);
        foreach (GameObject panel in dicObj.Values)
        {
            // For example, picking H and then J puts H back at its recorded position and hides it,
            // while J slides to (0,200,0).
            if (panel!=obj)
            {
                panel.transform.position = dicInitPos[panel];
                panel.SetActive(false);
            }
        }
    }
    #endregion

    //按钮高亮，其他按钮恢复状态
    private void btnColorChange(Button btn)
    {
        // A button not in btnList keeps its own color, and every listed button turns white.
        for (int i=0;i<btnList.Count;i++)
        {
            if (btn==btnList[i])
            {
                btn.image.color = Color.green;
            }
            else
            {
                btnList[i].image.color = Color.white;
            }
        }
    }


    public override void OnEnter()
    {
        // Each opening sends the first sect until another is picked, as OnDisable highlights it again.
        menpaiSelect = menpai.华山派;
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
        // The object is activated before the header moves, so the animation is visible.
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
    }

    private void playBack()
    {
        // Schedules the method named active after Duration, while the header slides up to y 110.
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
    }
}
