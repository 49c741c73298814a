/*
 * Shows the player's account figures from a UserInfo message and sends each of its buttons to
 * another panel. Awake finds every label and button and binds the property event. Start's init
 * registers the click handlers and blanks most labels until Execute passes data to setValue. Every
 * click plays the button animation and then pushes one panel through UIManager, except back, which
 * pops. Enter and resume slide the top bar in, pause and exit slide it out, and OnDestroy removes
 * the handlers.
 */
using LitJson;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MyPropertyPanel : UIBase
{
    private RectTransform upBg;

    private Text neiliInfoText;
    private Text makiInfoText;

    private Text auctionGoodsText;

    private Text niciNameText;
    private Text LevelText;

    private Image headImage;

    private Button checkNeiliBtn;
    private Button checkMakiBtn;
    private Button AuctionBtn;

    private Button backBtn;
    private Button addZhenqiBtn;

    private Text WESText;
    private Text MWESText;

    private Text LockneiliText;
    private Text LockzhenqiText;

    private Text UnLockneiliText;
    private Text UnLockzhenqiText;

    private Button WESBtn;
    private Button MWESBtn;

    private Button UnlockneiliBtn;
    private Button UnlockzhenqiBtn;


    void Awake()
    {
        // Only MY_PROPERTY_INFO is bound, matching the single case in Execute.
        Bind(EventCode.MY_PROPERTY_INFO);

        // All lookups use paths relative to this panel's root; a renamed child makes Find return
        // null, and the GetComponent call then throws.
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();

        neiliInfoText = transform.Find("Bg/Content/propertyBg/NeiliBg/neiliInfo").GetComponent<Text>();
        checkNeiliBtn = transform.Find("Bg/Content/propertyBg/NeiliBg/checkNeiliBtn").GetComponent<Button>();

        makiInfoText = transform.Find("Bg/Content/propertyBg/MakiBg/makiInfo").GetComponent<Text>();
        checkMakiBtn = transform.Find("Bg/Content/propertyBg/MakiBg/checkMakiBtn").GetComponent<Button>();

        auctionGoodsText = transform.Find("Bg/Content/propertyBg/AuctionBg/AuctionInfo").GetComponent<Text>();

        niciNameText = transform.Find("Bg/Content/HeadBg/nameBg/Text").GetComponent<Text>();
        LevelText = transform.Find("Bg/Content/HeadBg/nameBg/TextLevel").GetComponent<Text>();

        headImage = transform.Find("Bg/Content/HeadBg/headBg").GetComponent<Image>();

        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        addZhenqiBtn = transform.Find("Bg/Content/HeadBg/addZhenqiBtn").GetComponent<Button>();
        AuctionBtn = transform.Find("Bg/Content/propertyBg/AuctionBg/AuctionBtn").GetComponent<Button>();

        // These labels are the Text children of the WES and MWES buttons, so their values are
        // shown on the buttons themselves.
        WESText = transform.Find("Bg/Content/propertyBg/WESBtn/Text").GetComponent<Text>();
        MWESText = transform.Find("Bg/Content/propertyBg/MWESBtn/Text").GetComponent<Text>();

        LockneiliText = transform.Find("Bg/Content/propertyBg/Lockneili/Text").GetComponent<Text>();
        LockzhenqiText = transform.Find("Bg/Content/propertyBg/LockZhenqi/Text").GetComponent<Text>();

        UnLockneiliText = transform.Find("Bg/Content/propertyBg/UnLockneili/Text").GetComponent<Text>();
        UnLockzhenqiText = transform.Find("Bg/Content/propertyBg/UnLockZhenqi/Text").GetComponent<Text>();

        WESBtn = transform.Find("Bg/Content/propertyBg/WESBtn").GetComponent<Button>();
        MWESBtn = transform.Find("Bg/Content/propertyBg/MWESBtn").GetComponent<Button>();

        // The unlock buttons are the same objects whose Text children hold the unlocked values
        // found above.
        UnlockneiliBtn = transform.Find("Bg/Content/propertyBg/UnLockneili").GetComponent<Button>();
        UnlockzhenqiBtn = transform.Find("Bg/Content/propertyBg/UnLockZhenqi").GetComponent<Button>();

    }

    /// <summary>
    /// Listeners are added here in Start rather than in Awake, and init also clears the labels at
    /// this point.
    /// </summary>
    void Start()
    {
        init();
    }



    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case EventCode.MY_PROPERTY_INFO:
                // The as cast returns null for any other message type, and setValue would then
                // throw on its first field access, so senders must pass a UserInfo.
                setValue(message as UserInfo);
                break;
            default:
                break;
        }
    }

    private void setValue(UserInfo info)
    {
        neiliInfoText.text = info.MakiValue;
        makiInfoText.text = info.ZhenqiValue;

        niciNameText.text = info.Name;
        LevelText.text = info.LevelStr;
        // Numeric fields are converted with ToString, while fields that are already strings are
        // assigned directly.
        LockneiliText.text = info.Suogameneili.ToString();
        LockzhenqiText.text = info.Suozhenqi.ToString();

        UnLockzhenqiText.text = info.Zhenqi.ToString();
        UnLockneiliText.text = info.Gameneili.ToString();

        auctionGoodsText.text = info.AuctionGoodsCount;

        WESText.text = info.Wes;
        MWESText.text = info.Mwes;

        // The sprite is loaded from Resources/UI/Gender using the Gender value. If none is found,
        // Load returns null, and a null overrideSprite makes the Image fall back to its own
        // sprite.
        headImage.overrideSprite = Resources.Load("UI/Gender/" + info.Gender, typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// Runs once from Start: it registers the listeners and then clears the labels so no prefab
    /// text shows before setValue runs.
    /// </summary>
    private void init()
    {
        addListener();

        neiliInfoText.text = null;
        makiInfoText.text = null;
        niciNameText.text = null;
        LevelText.text = null;

        WESText.text = null;
        MWESText.text = null;

        LockneiliText.text = null;
        LockzhenqiText.text = null;

        UnLockneiliText.text = null;
        UnLockzhenqiText.text = null;

    }

    /// <summary>
    /// Removes the handlers added in init; RemoveListener matches them because the same method
    /// groups are passed.
    /// </summary>
    void OnDestroy()
    {
        removeListener();
    }

    private void addListener()
    {
        checkMakiBtn.onClick.AddListener(click_MakiBtn);
        checkNeiliBtn.onClick.AddListener(click_NeiliBtn);
        backBtn.onClick.AddListener(click_BackBtn);

        // The add-zhenqi button is wired to click_TaskBtn and opens the task panel.
        addZhenqiBtn.onClick.AddListener(click_TaskBtn);
        AuctionBtn.onClick.AddListener(click_AuctionBtn);

        WESBtn.onClick.AddListener(click_WESBtn);
        MWESBtn.onClick.AddListener(click_MWESBtn);

        UnlockneiliBtn.onClick.AddListener(click_unlockneiliBtn);
        UnlockzhenqiBtn.onClick.AddListener(click_unlockzhenqiBtn);
    }

    private void removeListener()
    {
        checkMakiBtn.onClick.RemoveListener(click_MakiBtn);
        checkNeiliBtn.onClick.RemoveListener(click_NeiliBtn);
        backBtn.onClick.RemoveListener(click_BackBtn);

        addZhenqiBtn.onClick.RemoveListener(click_TaskBtn);
        AuctionBtn.onClick.RemoveListener(click_AuctionBtn);

        WESBtn.onClick.RemoveListener(click_WESBtn);
        MWESBtn.onClick.RemoveListener(click_MWESBtn);

        UnlockneiliBtn.onClick.RemoveListener(click_unlockneiliBtn);
        UnlockzhenqiBtn.onClick.RemoveListener(click_unlockzhenqiBtn);
    }

    /// <summary>
    /// Each handler plays the click animation first and then pushes its panel through UIManager.
    /// </summary>
    private void click_WESBtn()
    {
        ClickAnim(WESBtn);

        UIManager.Instance.PushPanel(UIPanelType.WESPanel);
    }

    private void click_MWESBtn()
    {
        ClickAnim(MWESBtn);

        UIManager.Instance.PushPanel(UIPanelType.MWESPanel);
    }

    private void click_unlockneiliBtn()
    {
        ClickAnim(UnlockneiliBtn);

        UIManager.Instance.PushPanel(UIPanelType.NeiliChangeWESPanel);
    }

    private void click_unlockzhenqiBtn()
    {
        ClickAnim(UnlockzhenqiBtn);


        UIManager.Instance.PushPanel(UIPanelType.ZhenqiChangeWESPanel);
    }



    private void click_AuctionBtn()
    {
        ClickAnim(AuctionBtn);

        UIManager.Instance.PushPanel(UIPanelType.MyAuctionCountInfoPanel);
    }

    private void click_TaskBtn()
    {
        ClickAnim(addZhenqiBtn);

        UIManager.Instance.PushPanel(UIPanelType.TaskPanel);
    }

    private void click_NeiliBtn()
    {
        ClickAnim(checkNeiliBtn);

        UIManager.Instance.PushPanel(UIPanelType.MakiNumPanel);
    }
    private void click_MakiBtn()
    {
        ClickAnim(checkMakiBtn);

        UIManager.Instance.PushPanel(UIPanelType.NeiliAuctionPanel);
    }

    /// <summary>
    /// Back is the only button that pops instead of pushing.
    /// </summary>
    private void click_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }

    public override void OnEnter()
    {
        playForward();
    }

    /// <summary>
    /// Pause uses the same slide-out as exit, and resume the same slide-in as enter.
    /// </summary>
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
        // Activated first so the object is visible while the top bar slides in; a pending
        // deactivation from a pause is cancelled.
        CancelInvoke("active");
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
    }
    private void playBack()
    {
        // Schedules the method named active after Duration seconds while the top bar moves to y
        // 110, its hidden position, compared with 0 when shown.
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
    }



}
