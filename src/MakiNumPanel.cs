/*
 * A panel that shows a value and a list of record rows delivered by the MakiRecordInfo event, with
 * buttons to close it or open the auction panel. Awake looks up child objects by path and
 * registers the event. Execute hands the message to setValue, which sets the text and creates one
 * row prefab per record under the content parent, keeping each in listGo. OnDisable destroys those
 * rows so rows from an earlier showing don't remain. OnEnter and OnResume slide the top bar in;
 * OnPause and OnExit slide it out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MakiNumPanel : UIBase
{
    private RectTransform upBg;
    private Button backBtn;
    private Button auctionBtn;
    private Text makiText;
    private Transform itemParent;
    /// <summary>
    /// setValue only adds to this list, so two MakiRecordInfo events while the panel is enabled
    /// leave both sets of rows on screen until OnDisable clears them.
    /// </summary>
    private List<GameObject> listGo = new List<GameObject>();
    
    private void Awake()
    {
        Bind(UIEvent.MakiRecordInfo);

        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        auctionBtn = transform.Find("makiNumBg/auctionBtn").GetComponent<Button>();
        makiText = transform.Find("makiNumBg/makiNumText").GetComponent<Text>();
        // setValue parents each record row under this transform.
        itemParent = transform.Find("Image/Content");
    }

    private void Start()
    {
        init();
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.MakiRecordInfo:
                setValue(message as AllRecordInfoCode);
                break;
        }
    }

    private void init()
    {
        addListener();

        makiText.text = "";
    }

    private void OnDisable()
    {
        for (int i = 0; i < listGo.Count; i++)
        {
            Destroy(listGo[i]);
        }
        listGo.Clear();
    }

    private void setValue(AllRecordInfoCode info)
    {
        makiText.text = info.NeiliValue;

        List<MakiRecordCode> list = info.MakiRecordList;
        // A null record list still sets the text above but adds no rows.
        if (list == null) return;

        for (int i = 0; i < list.Count; i++)
        {
            GameObject item = Instantiate(Resources.Load("UI/NeiliRecordInfo") as GameObject);
            item.transform.Find("TimeText").GetComponent<Text>().text = list[i].StartTime;
            item.transform.Find("ValueText").GetComponent<Text>().text = list[i].GetData;
            // Passing false keeps the prefab's local layout values instead of preserving its world
            // position under the new parent.
            item.transform.SetParent(itemParent, false);

            listGo.Add(item);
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
        GameTool.Button_AnimScale(backBtn);
        Dispatch(AreaCode.AUDIO, AudioEvent.AUDIO_BUTTON, "Button_01");

        UIManager.Instance.PopPanel();
    }

    private void click_AuctionBtn()
    {
        GameTool.Button_AnimScale(auctionBtn);
        Dispatch(AreaCode.AUDIO, AudioEvent.AUDIO_BUTTON, "Button_01");

        UIManager.Instance.PushPanel(UIPanelType.NeiliAuctionPanel);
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
        // The method named "active" is scheduled to run after Duration, while the top bar moves to
        // y 110.
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110f, 0));
    }
}
