/*
 * Drives the home screen. Awake binds the UI events and looks up one button per navTypes entry,
 * plus the user, announcement, market, ranking and neili widgets, by fixed child paths. Execute
 * hands each event to a setter that writes into existing children named Item0, Item1 and so on, so
 * an incoming list longer than the prefab's children fails on a null Find. Nav buttons push their
 * panel. Neili items request a GainNeili, and the collect-all button sends the ids of the visible
 * items. Listeners are added in Start and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 首页：行情、公告、排行、玩家数据、可收集内力，以及到各页面的按钮
/// </summary>
public class HomePanel : UIBase
{
    /// <summary>
    /// 首页按钮打开的页面，按钮在 Nav/<类型名>Btn
    /// </summary>
    private UIPanelType[] navTypes = new UIPanelType[] {
        UIPanelType.JieshaoPanel, UIPanelType.TaskPanel, UIPanelType.AuctionPanel, UIPanelType.ShopPanel,
        UIPanelType.MyMenpaiPanel, UIPanelType.WESPanel,
        UIPanelType.LiangongfangPanel, UIPanelType.NewsPanel, UIPanelType.kefuUIPanel,
        UIPanelType.MyMijiPanel, UIPanelType.MyMijiRecordPanel, UIPanelType.PayPanel,
        UIPanelType.ReInPanel, UIPanelType.ReInNeiliPanel, UIPanelType.ChangeXFPanel,
        UIPanelType.ChangeZhenqiPanel, UIPanelType.DuihuanQuanPanel,
        UIPanelType.FriendsPanel, UIPanelType.SystemMsgPanel,
        UIPanelType.SetPanel, UIPanelType.ShippingInfoPanel,
    };
    /// <summary>
    /// Filled in Awake in the same order as navTypes, so index i of both lists refers to the same
    /// page. addListener relies on this pairing.
    /// </summary>
    private List<Button> navBtns = new List<Button>();

    private Text nameText;          //昵称
    private Text zhenqiText;        //真气
    private Text neiliText;         //内力
    private Text qubiText;          //趣币
    private Text menpaiText;        //门派
    private Text levelText;         //等级
    private Text announceText;      //公告
    private Transform marketContent;    //行情
    private Transform rankContent;      //排行
    private Transform neiliContent;     //可收集内力
    private Text neiliCountText;        //可收集内力个数
    private Button allNeiliBtn;         //全部收取
    /// <summary>
    /// Replaced by setNeili. Entry i belongs to child Item i of neiliContent, and the click
    /// handlers use that match to find the id.
    /// </summary>
    private List<NeiliCode> neiliList = new List<NeiliCode>();

    void Awake()
    {
        Bind(UIEvent.SetMarketValue, UIEvent.GetAnnounce, UIEvent.RankingInfo,
            UIEvent.HomeInfo, UIEvent.UserNeili, UIEvent.GetNeiliCountInfo, UIEvent.GainNeiliAnim);
        for (int i = 0; i < navTypes.Length; i++)
        {
            // The path uses the enum name, so UIPanelType.ShopPanel looks up Nav/ShopPanelBtn. A
            // missing button makes GetComponent fail on null.
            navBtns.Add(transform.Find("Nav/" + navTypes[i] + "Btn").GetComponent<Button>());
        }
        nameText = transform.Find("UserInfo/NameText").GetComponent<Text>();
        zhenqiText = transform.Find("UserInfo/ZhenqiText").GetComponent<Text>();
        neiliText = transform.Find("UserInfo/NeiliText").GetComponent<Text>();
        qubiText = transform.Find("UserInfo/QubiText").GetComponent<Text>();
        menpaiText = transform.Find("UserInfo/MenpaiText").GetComponent<Text>();
        levelText = transform.Find("UserInfo/LevelText").GetComponent<Text>();
        announceText = transform.Find("Announce/Text").GetComponent<Text>();
        marketContent = transform.Find("Market/Content");
        rankContent = transform.Find("Rank/Content");
        neiliContent = transform.Find("Neili/Content");
        neiliCountText = transform.Find("Neili/CountText").GetComponent<Text>();
        allNeiliBtn = transform.Find("Neili/AllBtn").GetComponent<Button>();
    }

    void Start()
    {
        addListener();
    }

    void OnDestroy()
    {
        removeListener();
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.SetMarketValue:
                setMarket((List<MarketValue>)message);
                break;
            case UIEvent.GetAnnounce:
                announceText.text = ((NewsPre)message).Title;
                break;
            case UIEvent.RankingInfo:
                setRanking((Dictionary<int, List<string>>)message);
                break;
            case UIEvent.HomeInfo:
                setUserInfo((UserInfo)message);
                break;
            case UIEvent.UserNeili:
                neiliText.text = message.ToString();
                break;
            case UIEvent.GetNeiliCountInfo:
                setNeili((AllNeiliCode)message);
                break;
            case UIEvent.GainNeiliAnim:
                ((GameObject)message).SetActive(false);
                break;
            default:
                break;
        }
    }

    void addListener()
    {
        for (int i = 0; i < navBtns.Count; i++)
        {
            // The locals give each lambda its own type and button. Capturing i would see the
            // loop's end value.
            UIPanelType type = navTypes[i];
            Button btn = navBtns[i];
            btn.onClick.AddListener(() => click_NavBtn(btn, type));
        }
        allNeiliBtn.onClick.AddListener(click_AllNeiliBtn);
    }

    void removeListener()
    {
        for (int i = 0; i < navBtns.Count; i++)
        {
            // RemoveAllListeners drops every runtime listener on these buttons, not only the ones
            // addListener added.
            navBtns[i].onClick.RemoveAllListeners();
        }
        allNeiliBtn.onClick.RemoveListener(click_AllNeiliBtn);
    }

    void click_NavBtn(Button btn, UIPanelType type)
    {
        ClickAnim(btn);
        UIManager.Instance.PushPanel(type);
        // 首页直接打开的商城是道具（门派秘籍由 ShopAllPanel 的分类打开）
        if (type == UIPanelType.ShopPanel)
        {
            Dispatch(AreaCode.UI, UIEvent.E_SHOP_TYPE, menpai.道具);
        }
    }

    //收集一个内力
    void click_NeiliItem(int index)
    {
        GameObject item = neiliContent.Find("Item" + index).gameObject;
        // The payload is a two-element list: the id parsed as an int, which throws on a
        // non-numeric id, and the item's GameObject.
        Dispatch(AreaCode.WWW, WWWEvent.GainNeili, new List<object>() { int.Parse(neiliList[index].Id), item });
    }

    //全部收取
    void click_AllNeiliBtn()
    {
        ClickAnim(allNeiliBtn);
        List<string> ids = new List<string>();
        for (int i = 0; i < neiliList.Count; i++)
        {
            // Only visible items are included. For example, items with ids 11, 12, 13 and 14 where
            // Item1 is hidden send "11,13,14".
            if (neiliContent.Find("Item" + i).gameObject.activeSelf)
            {
                ids.Add(neiliList[i].Id);
            }
        }
        // When every item is hidden, no request is sent.
        if (ids.Count > 0)
        {
            Dispatch(AreaCode.WWW, WWWEvent.GetAllNeili, string.Join(",", ids.ToArray()));
        }
    }

    void setMarket(List<MarketValue> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // List entry i fills Item i. Children past the list's length keep their old text.
            Transform item = marketContent.Find("Item" + i);
            item.Find("Price1Text").GetComponent<Text>().text = list[i].Price1text;
            item.Find("Price2Text").GetComponent<Text>().text = list[i].Price2text;
            item.Find("UpText").GetComponent<Text>().text = list[i].Uptext;
        }
    }

    void setRanking(Dictionary<int, List<string>> dic)
    {
        // Keys are read as 0 to Count-1, so the dictionary needs contiguous keys from 0, or the
        // lookup throws. Each value holds the name, zhenqi and neili text at positions 0, 1 and 2.
        for (int i = 0; i < dic.Count; i++)
        {
            Transform item = rankContent.Find("Item" + i);
            item.Find("NameText").GetComponent<Text>().text = dic[i][0];
            item.Find("ZhenqiText").GetComponent<Text>().text = dic[i][1];
            item.Find("NeiliText").GetComponent<Text>().text = dic[i][2];
        }
    }

    void setUserInfo(UserInfo info)
    {
        nameText.text = info.Name;
        zhenqiText.text = info.ZhenqiValue;
        neiliText.text = info.MakiValue;
        qubiText.text = info.QubiValue;
        menpaiText.text = info.Menpai;
        levelText.text = info.Level;
    }

    void setNeili(AllNeiliCode all)
    {
        neiliList = all.NeiliList;
        // The count shown comes from all.Count, not from the length of the list, so the two can
        // differ.
        neiliCountText.text = all.Count.ToString();
        // Every item is hidden first so that items past the new list stay hidden. For example, 5
        // children and 3 entries show Item0 to Item2 only.
        for (int i = 0; i < neiliContent.childCount; i++)
        {
            neiliContent.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < neiliList.Count; i++)
        {
            Transform item = neiliContent.Find("Item" + i);
            item.gameObject.SetActive(true);
            item.Find("Text").GetComponent<Text>().text = neiliList[i].Value;
            Button btn = item.GetComponent<Button>();
            int index = i;
            // Clearing first keeps repeated setNeili calls from stacking handlers on the same
            // button. index is a copy of i so each lambda keeps its own value.
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() => click_NeiliItem(index));
        }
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
        gameObject.SetActive(true);
    }

    void playBack()
    {
        Invoke("active", Duration);
    }
}
