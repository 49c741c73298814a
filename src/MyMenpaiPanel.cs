/*
 * Shows the player's sect screen with two tabs. One is a disciples view (Mentu); the other is a
 * sect view that is either the join prompt (MenpaiNo) or the joined details (MenpaiYes). Dic maps
 * each MenpaiType to its view, and a coroutine reads isMenpaiBtn and isAddMenpai every frame so
 * that exactly one view is active. UI events fill the fields: MentuInfo and MenpaiInfo set texts
 * and append prefab rows, ShowGxRankInfo fills a five-row contribution ranking popup,
 * GetDailyNeiliReword stores the daily reward and IsAddMenpai picks the sect view. Buttons push
 * other panels or open the popup, and disabling the panel destroys the rows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyMenpaiPanel : UIBase
{
    private MenpaiType type;
    //初始化
    private RectTransform upBg;         //通用背景
    private GameObject MenpaiNoBg, MenpaiYesBg, MentuInfoBg;        //切换界面
    private Button menpaiBtn, mentuBtn, backBtn, addMenpaiBtn;
    /// <summary>
    /// Filled once by init and read by panelControl, one entry per view; Dic[menpai] throws for a
    /// key that was never added.
    /// </summary>
    private Dictionary<MenpaiType, GameObject> Dic = new Dictionary<MenpaiType, GameObject>();
    private Transform mentuParent, menpaiParent;                 //帮会，门徒父物体
    private Text neiliText;
    private Button neiliBtn;
    private Text mentuText;
    private Button addBtn;
    private Text rankText, monthNeiliText, difText;              //门派排名，本月帮派收益，与上一名差距
    private Button rankBtn, personalRankBtn, shouyiRankBtn, addShouyiBtn;       //排行，个人收益排行，帮派收益排行，分享赛博坦矿场
    private Text monthMyNeili;
    private RectTransform gxRect;                                //门派贡献榜界面
    private Button gxCloseBtn;
    /// <summary>
    /// The five name texts of the GXPanel popup, paired by index with the *_Value texts below and
    /// filled in list order by setGxRankValue.
    /// </summary>
    private Text one_Menpai, two_Menpai, three_Menpai, four_Menpai, five_Menpai;
    private Text one_Value, two_Value, three_Value, four_Value, five_Value;

    /// <summary>
    /// neiliText is written only in setMentuValue, so a reward that arrives after MentuInfo shows
    /// only with the next MentuInfo.
    /// </summary>
    private float Dailyreword = 0f;

    //生成的物体引用
    private List<GameObject> mentuList = new List<GameObject>();
    private List<GameObject> menpaiList = new List<GameObject>();
    /// <summary>
    /// False at start, so the panel opens on the disciples tab.
    /// </summary>
    private bool isMenpaiBtn = false;
    /// <summary>
    /// Stays false until an IsAddMenpai message sets it, so the sect tab shows the join prompt by
    /// default.
    /// </summary>
    private bool isAddMenpai = false;

    private void Awake()
    {
        // IsAddMenpai must carry a bool. GetDailyNeiliReword carries a value that is parsed as a
        // float.
        Bind(UIEvent.IsAddMenpai, UIEvent.MentuInfo, UIEvent.MenpaiInfo, UIEvent.ShowGxRankInfo, UIEvent.GetDailyNeiliReword);

        upBg = transform.Find("UpBg").GetComponent<RectTransform>();

        MenpaiNoBg = transform.Find("MenpaiNoBg").gameObject;
        MenpaiYesBg = transform.Find("MenpaiYesBg").gameObject;
        MentuInfoBg = transform.Find("MentuInfoBg").gameObject;

        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        menpaiBtn = transform.Find("MenpaiBg/MenpaiBtn").GetComponent<Button>();
        mentuBtn = transform.Find("MenpaiBg/MentuBtn").GetComponent<Button>();
        mentuParent = transform.Find("MentuInfoBg/InfoBg/Content");
        menpaiParent = transform.Find("MenpaiYesBg/InfoBg/Content");

        addMenpaiBtn = transform.Find("MenpaiNoBg/JoinMenpaiBtn").GetComponent<Button>();

        rankText = transform.Find("MenpaiYesBg/ValueBg/RankNum").GetComponent<Text>();
        monthNeiliText = transform.Find("MenpaiYesBg/ValueBg/NeiliValue").GetComponent<Text>();
        difText = transform.Find("MenpaiYesBg/ValueBg/DifValue").GetComponent<Text>();
        rankBtn = transform.Find("MenpaiYesBg/ValueBg/RankBtn").GetComponent<Button>();
        personalRankBtn = transform.Find("MenpaiYesBg/InfoBg/Content/EarningsBg/RankBtn").GetComponent<Button>();
        shouyiRankBtn = transform.Find("MenpaiYesBg/InfoBg/Content/EarningsBg/InfoBtn").GetComponent<Button>();
        addShouyiBtn = transform.Find("MenpaiYesBg/InfoBg/Content/EarningsBg/AddBtn").GetComponent<Button>();
        monthMyNeili = transform.Find("MenpaiYesBg/InfoBg/Content/EarningsBg/NeiliText").GetComponent<Text>();

        gxRect = transform.Find("GXPanel/BG").GetComponent<RectTransform>();
        gxCloseBtn = transform.Find("GXPanel/BG/CloseBtn").GetComponent<Button>();

        neiliText = transform.Find("MentuInfoBg/ValueBg/NeiliText").GetComponent<Text>();
        neiliBtn = transform.Find("MentuInfoBg/ValueBg/NeiliText").GetComponent<Button>();
        mentuText = transform.Find("MentuInfoBg/ValueBg/MentuCount").GetComponent<Text>();
        addBtn = transform.Find("MentuInfoBg/ValueBg/AddBtn").GetComponent<Button>();

        one_Menpai = transform.Find("GXPanel/BG/One/menpai").GetComponent<Text>();
        two_Menpai = transform.Find("GXPanel/BG/Two/menpai").GetComponent<Text>();
        three_Menpai = transform.Find("GXPanel/BG/Three/menpai").GetComponent<Text>();
        four_Menpai = transform.Find("GXPanel/BG/Four/menpai").GetComponent<Text>();
        five_Menpai = transform.Find("GXPanel/BG/Five/menpai").GetComponent<Text>();

        one_Value = transform.Find("GXPanel/BG/One/value").GetComponent<Text>();
        two_Value = transform.Find("GXPanel/BG/Two/value").GetComponent<Text>();
        three_Value = transform.Find("GXPanel/BG/Three/value").GetComponent<Text>();
        four_Value = transform.Find("GXPanel/BG/Four/value").GetComponent<Text>();
        five_Value = transform.Find("GXPanel/BG/Five/value").GetComponent<Text>();
    }

    private void Start()
    {
        // init must fill Dic before the loop reads it. The loop yields a frame before its first
        // pass, so Start has finished by then, even for the copy started in OnEnable.
        init();
        addListener();
        StartCoroutine(ChangeMenpaiOrMentuBtn());
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.MentuInfo:
                setMentuValue(message as MyMenpaiInfo);
                break;
            case UIEvent.MenpaiInfo:
                setMenpaiValue(message as MyMenpaiInfo);
                break;
            case UIEvent.ShowGxRankInfo:
                setGxRankValue((List<MenpaiGxCode>)message);
                break;
            case UIEvent.GetDailyNeiliReword:
                // TryParse writes 0 when the text is not a number: "12.5" stores 12.5 and "abc"
                // stores 0.
                float.TryParse(message.ToString(), out Dailyreword);
                break;
            case UIEvent.IsAddMenpai:
                isAddMenpai = (bool)message;
                break;
        }
    }

    //初始化
    private void init()
    {
        // Dictionary.Add throws on a duplicate key, so init must run only once; Start, its only
        // caller, runs once per component.
        Dic.Add(MenpaiType.MenpaiNo, MenpaiNoBg);
        Dic.Add(MenpaiType.MenpaiYes, MenpaiYesBg);
        Dic.Add(MenpaiType.Mentu, MentuInfoBg);
        // All three views start hidden; the tab loop activates one on its first pass.
        foreach (GameObject item in Dic.Values)
        {
            item.SetActive(false);
        }
    }

    /// <summary>
    /// Fills rows in order and stops at the end of the list. With 3 entries, rows One to Three
    /// change and Four and Five keep their previous text. Entries after the fifth are ignored, and
    /// a null or empty list changes nothing.
    /// </summary>
    private void setGxRankValue(List<MenpaiGxCode> list)
    {
        if (list == null || list.Count <= 0)
        {
            return;
        }
        one_Menpai.text = list[0].Menpai;
        one_Value.text = list[0].GxValue;
        if (list.Count <= 1)
        {
            return;
        }
        two_Menpai.text = list[1].Menpai;
        two_Value.text = list[1].GxValue;
        if (list.Count <= 2)
        {
            return;
        }
        three_Menpai.text = list[2].Menpai;
        three_Value.text = list[2].GxValue;
        if (list.Count <= 3)
        {
            return;
        }
        four_Menpai.text = list[3].Menpai;
        four_Value.text = list[3].GxValue;
        if (list.Count <= 4)
        {
            return;
        }
        five_Menpai.text = list[4].Menpai;
        five_Value.text = list[4].GxValue;
    }

    private void addListener()
    {
        menpaiBtn.onClick.AddListener(click_MenpaiBtn);
        mentuBtn.onClick.AddListener(click_MentuBtn);
        addMenpaiBtn.onClick.AddListener(click_AddMenpaiBtn);
        backBtn.onClick.AddListener(click_BackBtn);
        rankBtn.onClick.AddListener(click_RankBtn);
        personalRankBtn.onClick.AddListener(click_PersonalRankBtn);
        addShouyiBtn.onClick.AddListener(click_AddShouyiBtn);
        shouyiRankBtn.onClick.AddListener(click_ShouyiRankBtn);
        neiliBtn.onClick.AddListener(click_neililistBtn);
        gxCloseBtn.onClick.AddListener(click_GxCloseBtn);
        // addBtn also opens InviteFriendPanel, animating itself.
        addBtn.onClick.AddListener(click_AddBtn);
    }

    private void removeListener()
    {
        menpaiBtn.onClick.RemoveListener(click_MenpaiBtn);
        mentuBtn.onClick.RemoveListener(click_MentuBtn);
        addMenpaiBtn.onClick.RemoveListener(click_AddMenpaiBtn);
        backBtn.onClick.RemoveListener(click_BackBtn);
        rankBtn.onClick.RemoveListener(click_RankBtn);
        personalRankBtn.onClick.RemoveListener(click_PersonalRankBtn);
        addShouyiBtn.onClick.RemoveListener(click_AddShouyiBtn);
        shouyiRankBtn.onClick.RemoveListener(click_ShouyiRankBtn);
        neiliBtn.onClick.RemoveListener(click_neililistBtn);
        gxCloseBtn.onClick.RemoveListener(click_GxCloseBtn);
        addBtn.onClick.RemoveListener(click_AddBtn);
    }

    //奖励说明的按钮
    private void click_neililistBtn()
    {
        ClickAnim(neiliBtn);
        UIManager.Instance.PushPanel(UIPanelType.NeiliListPanel);
    }

    //个人贡献值排行
    private void click_PersonalRankBtn()
    {
        ClickAnim(personalRankBtn);
        UIManager.Instance.PushPanel(UIPanelType.RankPanel);
    }

    //分享赛博坦矿场
    private void click_AddShouyiBtn()
    {
        ClickAnim(addShouyiBtn);
        UIManager.Instance.PushPanel(UIPanelType.InviteFriendPanel);
    }

    private void click_AddBtn()
    {
        ClickAnim(addBtn);
        UIManager.Instance.PushPanel(UIPanelType.InviteFriendPanel);
    }

    //门派收益排行滚动
    private void click_ShouyiRankBtn()
    {
        ClickAnim(shouyiRankBtn);
        UIManager.Instance.PushPanel(UIPanelType.ShouyiInfoPanel);
    }

    //门派贡献值排行
    private void click_RankBtn()
    {
        ClickAnim(rankBtn);
        // Sends the ranking request with no payload and opens the popup at once; its rows keep
        // their current text until a ShowGxRankInfo message fills them.
        Dispatch(AreaCode.WWW, WWWEvent.GetMenpaiGxRankingInfo, null);
        GameTool.Panel_AnimScale(gxRect, true);
        // The Image on gxRect's parent is enabled with the popup and disabled again by
        // click_GxCloseBtn.
        gxRect.parent.GetComponent<Image>().enabled = true;
    }

    private void click_GxCloseBtn()
    {
        ClickAnim(gxCloseBtn);
        GameTool.Panel_AnimScale(gxRect, false);
        gxRect.parent.GetComponent<Image>().enabled = false;
    }

    private void click_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }

    //加入门派
    private void click_AddMenpaiBtn()
    {
        ClickAnim(addMenpaiBtn);
        UIManager.Instance.PushPanel(UIPanelType.ChangeMenpaiPanel);
    }

    /// <summary>
    /// The tab clicks only set the flag; the visible view and the tab markers change on the loop's
    /// next frame.
    /// </summary>
    private void click_MenpaiBtn()
    {
        ClickAnim(menpaiBtn);
        isMenpaiBtn = true;
    }

    private void click_MentuBtn()
    {
        ClickAnim(mentuBtn);
        isMenpaiBtn = false;
    }

    /// <summary>
    /// Deactivates every view except the chosen one and activates the chosen one, so afterwards
    /// exactly one of the three is active. The tab loop calls this every frame.
    /// </summary>
    private void panelControl(MenpaiType menpai)
    {
        foreach (GameObject obj in Dic.Values)
        {
            if (obj != Dic[menpai])
            {
                obj.SetActive(false);
            }
            Dic[menpai].SetActive(true);
        }
    }

    IEnumerator ChangeMenpaiOrMentuBtn()
    {
        while (true)
        {
            // Waits one frame per pass and never ends; Unity stops it when the GameObject is
            // deactivated, which is why OnEnable starts it again.
            yield return 0;
            changeMenpaiOrMentuBtn();
        }
    }

    private void OnEnable()
    {
        StartCoroutine(ChangeMenpaiOrMentuBtn());
    }

    /// <summary>
    /// With isMenpaiBtn false the disciples view shows. With it true the sect view shows: MenpaiNo
    /// while isAddMenpai is false, MenpaiYes once it is true. The Image child of the active tab
    /// button marks the selection.
    /// </summary>
    private void changeMenpaiOrMentuBtn()
    {
        if (isMenpaiBtn != true)
        {
            menpaiBtn.transform.Find("Image").gameObject.SetActive(false);
            mentuBtn.transform.Find("Image").gameObject.SetActive(true);
            panelControl(MenpaiType.Mentu);
        }
        else
        {
            menpaiBtn.transform.Find("Image").gameObject.SetActive(true);
            mentuBtn.transform.Find("Image").gameObject.SetActive(false);
            // isAddMenpai is re-read every frame, so a later IsAddMenpai switches between the
            // not-joined and joined views without a tap.
            if (isAddMenpai == false)
            {
                panelControl(MenpaiType.MenpaiNo);
            }
            else
            {
                panelControl(MenpaiType.MenpaiYes);
            }
        }
    }

    private void OnDisable()
    {
        // Destroys all generated rows and empties both lists, so fresh MentuInfo and
        // MenpaiInfo messages rebuild the rows.
        for (int i = 0; i < mentuList.Count; i++)
        {
            Destroy(mentuList[i]);
        }
        for (int i = 0; i < menpaiList.Count; i++)
        {
            Destroy(menpaiList[i]);
        }
        mentuList.Clear();
        menpaiList.Clear();
    }

    /// <summary>
    /// Writes the reward text from Dailyreword, then the disciple count (a MentuList of 3 shows
    /// "3个"), then builds the rows.
    /// </summary>
    private void setMentuValue(MyMenpaiInfo info)
    {
        if (string.IsNullOrEmpty(Dailyreword.ToString()))
        {
            neiliText.text = "今日奖励：0 内力值";
        }
        else
        {
            // Dailyreword holds the last GetDailyNeiliReword value. It is 0 until one arrives.
            neiliText.text = "今日奖励：" + Dailyreword + " 内力值";
        }

        //我的门徒
        mentuText.text = info.MentuList.Count + "个";

        // Rows are appended, so another MentuInfo while the panel is shown adds a second set.
        createMentuItem(info.MentuList, mentuList);
    }

    private void setMenpaiValue(MyMenpaiInfo info)
    {
        // The four texts are overwritten on every MenpaiInfo, but rows are appended, so repeated
        // messages while the panel is shown stack extra rows.
        rankText.text = info.RankMenpai;
        monthNeiliText.text = "本月帮会贡献收益: " + info.LastMonthAllNeili + " 内力值";
        difText.text = "与上一名帮会差距 " + info.ChajuNeili + " 内力值";
        monthMyNeili.text = info.LastMonthMyNeili;

        createMenpaiItem(info.MenpaiList, menpaiList);
    }
    /// <summary>
    /// 门派成员
    /// </summary>
    private void createMenpaiItem(List<MentuCode> list, List<GameObject> objList)
    {
        // Builds the whole list in one frame with no yield. Each row is instantiated from the
        // MenpaiItem prefab in Resources, filled from one MentuCode, and recorded in the passed
        // list so OnDisable can destroy it.
        for (int i = 0; i < list.Count; i++)
        {
            GameObject obj = GameObject.Instantiate(Resources.Load("UI/Item/MenpaiItem") as GameObject);
            obj.transform.Find("LevelText").GetComponent<Text>().text = list[i].Level;
            obj.transform.Find("NameText").GetComponent<Text>().text = list[i].Name;
            obj.transform.Find("ShoZhenqiText").GetComponent<Text>().text = list[i].ShopZhenqi;
            obj.transform.Find("TudiText").GetComponent<Text>().text = list[i].TudiCount;
            obj.transform.Find("ZhiweiText").GetComponent<Text>().text = list[i].Zhiwei;
            // SetParent with worldPositionStays false keeps the prefab's local position, rotation
            // and scale relative to menpaiParent; rows go there whatever list is passed.
            obj.transform.SetParent(menpaiParent, false);
            objList.Add(obj);
        }
    }
    /// <summary>
    /// 门徒列表
    /// </summary>
    private void createMentuItem(List<MentuCode> list, List<GameObject> objList)
    {
        // Same pattern as createMenpaiItem, with the MentuItem prefab, three fields and
        // mentuParent as the parent.
        for (int i = 0; i < list.Count; i++)
        {
            GameObject obj = GameObject.Instantiate(Resources.Load("UI/Item/MentuItem") as GameObject);
            obj.transform.Find("NameText").GetComponent<Text>().text = list[i].Name;
            obj.transform.Find("ShoZhenqiText").GetComponent<Text>().text = list[i].Suozhenqi;
            obj.transform.Find("TudiText").GetComponent<Text>().text = list[i].Suoneili;
            obj.transform.SetParent(mentuParent, false);
            objList.Add(obj);
        }
    }

    /// <summary>
    /// OnEnter and OnResume make the panel active and slide upBg to y 0; OnPause and OnExit slide
    /// it to y 110.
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
