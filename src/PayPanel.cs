/*
 * Lets the user pick one of two purchase options and open its shop page. Tapping an option card
 * sets isSmall, and changeBg gives the chosen card the yes sprite and enables only that card's
 * confirm button. Confirming pushes ShopWebPanel and dispatches the page URL, built from the
 * stored token and user id. Showing and hiding scale the Bg rect through the UIBase callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class PayPanel : UIBase
{
    private Image Bg;
    private RectTransform bgRect;
    private Image itemBg01;
    private Image itemBg02;
    private Button itemSureBtn01;
    private Button itemSureBtn02;
    private Button item01;
    private Button item02;
    private Button closeBtn;

    /// <summary>
    /// This is true when the first card is chosen. It starts false, so Start shows the second card
    /// as chosen.
    /// </summary>
    private bool isSmall;

    void Awake()
    {
        Bg = transform.GetComponent<Image>();
        bgRect = transform.Find("Bg").GetComponent<RectTransform>();
        itemBg01 = transform.Find("Bg/ItemBg01").GetComponent<Image>();
        itemBg02 = transform.Find("Bg/ItemBg02").GetComponent<Image>();
        item01 = transform.Find("Bg/ItemBg01").GetComponent<Button>();
        item02 = transform.Find("Bg/ItemBg02").GetComponent<Button>();

        itemSureBtn01 = transform.Find("Bg/ItemBg01/SureBtn").GetComponent<Button>();
        itemSureBtn02 = transform.Find("Bg/ItemBg02/SureBtn").GetComponent<Button>();

        closeBtn = transform.Find("Bg/CloseBtn").GetComponent<Button>();
    }

    void Start()
    {
        // Listeners are added once here, not on each showing.
        addListener();
        changeBg();
    }

    /// <summary>
    /// 添加监听
    /// </summary>
    void addListener()
    {
        itemSureBtn01.onClick.AddListener(click_ItemSureBtn01);
        itemSureBtn02.onClick.AddListener(click_ItemSureBtn02);
        item01.onClick.AddListener(click_Btn01);
        item02.onClick.AddListener(click_Btn02);
        closeBtn.onClick.AddListener(click_CloseBtn);
    }

    /// <summary>
    /// 移除监听
    /// </summary>
    void removeListener()
    {
        itemSureBtn01.onClick.RemoveListener(click_ItemSureBtn01);
        itemSureBtn02.onClick.RemoveListener(click_ItemSureBtn02);
        item01.onClick.RemoveListener(click_Btn01);
        item02.onClick.RemoveListener(click_Btn02);
        closeBtn.onClick.RemoveListener(click_CloseBtn);
    }

    void click_Btn01()
    {
        isSmall = true;
        ClickAnim(item01);
        changeBg();
    }
    void click_Btn02()
    {
        isSmall = false;
        ClickAnim(item02);
        changeBg();
    }
    void click_ItemSureBtn01()
    {
        ClickAnim(itemSureBtn01);

        UIManager.Instance.PushPanel(UIPanelType.ShopWebPanel);
        // The two confirm handlers differ only in the id segment of the URL. The token and user id
        // come from the PlayerPrefs keys LocalToken and LocalId.
        Dispatch(AreaCode.UI, UIEvent.OpenMenpaiMijiShop, "https://m.service.example/index.php/Mobile/Goods/goodsInfo/app/u3d/platform/6/id/262/token/" + PlayerPrefs.GetString("LocalToken")+"/user_id/"+PlayerPrefs.GetInt("LocalId"));
    }
    void click_ItemSureBtn02()
    {
        ClickAnim(itemSureBtn02);

        UIManager.Instance.PushPanel(UIPanelType.ShopWebPanel);
        Dispatch(AreaCode.UI, UIEvent.OpenMenpaiMijiShop, "https://m.service.example/index.php/Mobile/Goods/goodsInfo/app/u3d/platform/6/id/263/token/" + PlayerPrefs.GetString("LocalToken") + "/user_id/" + PlayerPrefs.GetInt("LocalId"));
    }
    void click_CloseBtn()
    {
        ClickAnim(closeBtn);

        UIManager.Instance.PopPanel();
    }

    /// <summary>
    /// 设置点击按钮的底图
    /// </summary>
    /// <param name="imageName"></param>
    /// <returns></returns>
    Sprite SetImageBg(string imageName)
    {
        // Resources.Load returns null when no sprite exists at UI/BgSprite/<name>, and an Image
        // with a null overrideSprite falls back to its own sprite.
        return Resources.Load("UI/BgSprite/" + imageName, typeof(Sprite)) as Sprite;
    }

    void changeBg()
    {
        if (!isSmall)
        {
            itemBg01.overrideSprite = SetImageBg("no");
            itemBg02.overrideSprite = SetImageBg("yes");
            // Disabling the Button component makes the unchosen card's confirm button ignore
            // clicks while it stays visible.
            itemSureBtn01.enabled = false;
            itemSureBtn02.enabled = true;
        }
        else
        {
            itemBg01.overrideSprite = SetImageBg("yes");
            itemBg02.overrideSprite = SetImageBg("no");
            itemSureBtn01.enabled = true;
            itemSureBtn02.enabled = false;
        }
    }

    #region UIBase

    /// <summary>
    /// OnEnter and OnResume show the panel, and OnPause and OnExit hide it, both through the pair
    /// below.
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

    void playForward()
    {
        // The object is activated before the scale-up, and the root Image is enabled with it.
        gameObject.SetActive(true);
        GameTool.Panel_AnimScale(bgRect, true);
        Bg.enabled = true;
    }
    void playBack()
    {
        // Hiding turns the root Image off at once, scales Bg down and invokes active after
        // Duration.
        Bg.enabled = false;
        GameTool.Panel_AnimScale(bgRect, false);
        Invoke("active", Duration);
    }
    #endregion
}
