/*
 * Shows a shipping number and an address for an item. Entering the panel plays the open animation
 * and then dispatches GetGoodsShippingInfo to the WWW area with no payload. The reply comes back
 * through Execute as MyGoodsShippingInfo and fills the two texts. Pause and exit reverse both the
 * top-bar slide and the scale of the Bg rect.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShippingInfoPanel : UIBase
{
    private RectTransform upBg;
    private Button backBtn;
    private Text numText;
    private Text addressText;
    private RectTransform bgRect;

    private void Awake()
    {
        Bind(UIEvent.MyGoodsShippingInfo);
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        numText = transform.Find("Bg/numBg/num").GetComponent<Text>();
        addressText = transform.Find("Bg/addressBg/address").GetComponent<Text>();
        bgRect = transform.Find("Bg").GetComponent<RectTransform>();
    }


    void Start()
    {
        addListener();
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.MyGoodsShippingInfo:
                ShippingCode code = message as ShippingCode;
                // Number and Address are copied straight into the two texts. Nothing clears them,
                // so they keep the last reply's values until a new reply arrives.
                numText.text = code.Number;
                addressText.text = code.Address;
                break;
        }
    }

    void addListener()
    {
        backBtn.onClick.AddListener(click_BackBtn);
    }

    void removeListener()
    {
        backBtn.onClick.RemoveListener(click_BackBtn);
    }

    void click_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }

    /// <summary>
    /// 当界面执行进入动画时被调用
    /// </summary>
    public override void OnEnter()
    {
        playForward();
        // Only OnEnter requests the data. OnResume just replays the animation, so coming back from
        // a panel opened above this one keeps the texts from the earlier reply.
        Dispatch(AreaCode.WWW, WWWEvent.GetGoodsShippingInfo, null);
    }

    /// <summary>
    /// 当界面执行暂停动画时被调用
    /// </summary>
    public override void OnPause()
    {
        playBack();
    }

    /// <summary>
    /// 当界面执行继续动画时被调用
    /// </summary>
    public override void OnResume()
    {
        playForward();
    }

    /// <summary>
    /// 当界面执行退出动画时被调用
    /// </summary>
    public override void OnExit()
    {
        playBack();
    }

    private void playForward()
    {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
        GameTool.Panel_AnimScale(bgRect, true);
    }

    private void playBack()
    {
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
        GameTool.Panel_AnimScale(bgRect, false);
    }
}
