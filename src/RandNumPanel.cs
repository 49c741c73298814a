/*
 * Popup that shows a number string for one goods entry and lets the user refresh it or pay with
 * it. RandNumWWW answers UIEvent.GetRandNums, and showNums stores the returned count, goods id and
 * number string. The Refresh and Sure buttons send those stored values back to the WWW area as
 * GetRandNums and SurePay requests. UIManager's panel stack shows and hides the panel through
 * OnEnter, OnPause, OnResume and OnExit.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandNumPanel : UIBase
{
    private RectTransform bg;

    private Button closeBtn,sureBtn,refreshBtn;

    private Text neiliText,numsText;

    /// <summary>
    /// These hold the last values received in showNums. goodsId -1 and empty nums remain until the
    /// first reply, and both buttons send whatever is stored.
    /// </summary>
    private int count = 1;
    private int goodsId = -1;
    private string nums = string.Empty;

    void Awake()
    {
        Bind(UIEvent.GetRandNums);
        bg = transform.Find("Bg").GetComponent<RectTransform>();
        closeBtn = transform.Find("CloseBtn").GetComponent<Button>();
        sureBtn = transform.Find("Bg/SureBtn").GetComponent<Button>();
        refreshBtn = transform.Find("Bg/RefreshBtn").GetComponent<Button>();
        neiliText = transform.Find("Bg/NeiliText").GetComponent<Text>();
        numsText = transform.Find("Bg/NumsText").GetComponent<Text>();
    }

    public override void Execute(int eventCode, object message)
    {
        if(eventCode == UIEvent.GetRandNums)
            showNums((QiangGouItemModel) message);
    }

    void Start()
    {
        addListener();
    }

    void OnEnable()
    {
        // Clears only the displayed text on each enable; count, goodsId and nums keep their last
        // values.
        neiliText.text = string.Empty;
        numsText.text = string.Empty;
    }

    void addListener()
    {
        closeBtn.onClick.AddListener(click_CloseBtn);
        sureBtn.onClick.AddListener(click_SureBtn);
        refreshBtn.onClick.AddListener(click_RefreshBtn);
    }

    void removeListener()
    {
        closeBtn.onClick.RemoveListener(click_CloseBtn);
        sureBtn.onClick.RemoveListener(click_SureBtn);
        refreshBtn.onClick.RemoveListener(click_RefreshBtn);
    }

    void click_CloseBtn()
    {
        ClickAnim(closeBtn);
        UIManager.Instance.PopPanel();
    }

    void click_SureBtn()
    {
        ClickAnim(sureBtn);
        QiangGouItemModel model = new QiangGouItemModel();
        model.Id = goodsId;
        model.AllNums = nums;
        
        // Sends the stored number string with the goods id; RandNumWWW pops this panel if the
        // payment succeeds.
        Dispatch(AreaCode.WWW,WWWEvent.SurePay,model);
    }

    void click_RefreshBtn()
    {
        ClickAnim(refreshBtn);
        QiangGouItemModel model = new QiangGouItemModel();
        model.Id = goodsId;
        model.Count = count;
        Dispatch(AreaCode.WWW,WWWEvent.GetRandNums,model);
    }

    void showNums(QiangGouItemModel model)
    {
        // The neili text is count times DetailWWW._instance.model.Num, so count 3 with Num 10
        // shows "30 WES". This needs DetailWWW._instance and its model to exist.
        neiliText.text = model.Count * DetailWWW._instance.model.Num + " WES";
        numsText.text = model.AllNums;
        count = model.Count;
        goodsId = model.Id;
        nums = model.AllNums;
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

    void playForward()
    {
        GameTool.Panel_AnimScale(bg, true);
        gameObject.SetActive(true);
    }

    void playBack()
    {
        GameTool.Panel_AnimScale(bg, false);
        // Starts the scale-down first, then calls active by name through Invoke after Duration
        // seconds.
        Invoke("active", Duration);
    }
}
