/*
 * Keeps a stack of open UI panels and builds each panel once, on first use, from a prefab under
 * Resources. PushPanel pauses the current top panel, fetches or builds the requested one, brings
 * it to the front and enters it. PopPanel exits the top panel and resumes the one beneath it.
 * Panel types are mapped to prefab paths in Awake, before any push. Each built panel is parented
 * under Canvas/Panel and cached by type, so pushing a type again reuses the same instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI管理类，用于切换窗口
/// </summary>
public class UIManager : ManagerBase
{
    /// <summary>
    /// 单例
    /// </summary>
    public static UIManager Instance = null;
    /// <summary>
    /// UI面板集合
    /// </summary>
    private Dictionary<UIPanelType, UIBase> panelDic = new Dictionary<UIPanelType, UIBase>();
    /// <summary>
    /// 当前窗口类型
    /// </summary>
    public UIPanelType CurrentPanel;

    /// <summary>
    /// 路径集合
    /// </summary>
    private Dictionary<UIPanelType, string> pathDic;

    /// <summary>
    /// UI面板栈
    /// </summary>
    private Stack<UIBase> panelStack;

    /// <summary>
    /// 画布的transform
    /// </summary>
    private Transform canvasTransform;

    /// <summary>
    /// 画布的transform属性
    /// </summary>
    private Transform CanvasTransform
    {
        // Found lazily on first use by the path Canvas/Panel from the scene root, then cached. It
        // is looked up again if the cached object has been destroyed, since Unity compares a
        // destroyed object as equal to null.
        get
        {
            if (canvasTransform == null)
            {
                canvasTransform = GameObject.Find("Canvas/Panel").transform;
            }
            return canvasTransform;
        }
    }

    private void Awake()
    {
        Instance = this;
        // pathDic must be filled here, because MsgCenter.Start pushes the load panel right after
        // the managers are added.
        addPath();
    }

    /// <summary>
    /// 显示窗口
    /// </summary>
    /// <param name="type">窗体类型</param>
    public void PushPanel(UIPanelType type)
    {
        // The stack is created on the first push, not in Awake.
        if (panelStack == null)
        {
            panelStack = new Stack<UIBase>();
        }
        if (panelStack.Count > 0)
        {
            //隐藏顶部窗口
            UIBase topPanel = panelStack.Peek();
            // The covered panel gets OnPause but stays on the stack, so PopPanel can resume it
            // later.
            topPanel.OnPause();
        }
        // GetPanel returns null for a type with no entry in pathDic, so every pushed type needs a
        // path.
        UIBase panel = GetPanel(type);
        // Moving the panel to the last sibling draws it above the other panels under the canvas.
        panel.transform.SetAsLastSibling();
        panel.OnEnter();
        // Pushing a type that is already on the stack pushes the same cached instance a second
        // time.
        panelStack.Push(panel);
    }
    /// <summary>
    /// 返回上一窗口
    /// </summary>
    public void PopPanel()
    {
        // A full garbage collection is forced on every pop, before anything else happens.
        System.GC.Collect();
        if (panelStack == null)
        {
            panelStack = new Stack<UIBase>();
        }
        // Popping an empty stack does nothing.
        if (panelStack.Count <= 0)
        {
            return;
        }
        //弹出当前页面
        UIBase topPanel = panelStack.Pop();
        topPanel.OnExit();


        // When the popped panel was the last one, there is nothing to resume.
        if (panelStack.Count <= 0)
        {
            return;
        }

        //恢复上个窗口
        UIBase topPanel2 = panelStack.Peek();
        topPanel2.OnResume();
    }
    /// <summary>
    /// 添加面板的ui路径
    /// </summary>
    private void addPath()
    {
        // Each type may appear only once, since Dictionary.Add throws on a duplicate key. Paths
        // are relative to a Resources folder and need not match the type name: ForgetPassPanel
        // loads FindPassPanel, and JieshaoPanel loads IntroducePanel.
        pathDic = new Dictionary<UIPanelType, string>();
        pathDic.Add(UIPanelType.LoginPanel, "UI/Panel/LoginPanel");
        pathDic.Add(UIPanelType.HomePanel, "UI/Panel/HomePanel");
        pathDic.Add(UIPanelType.MyPropertyPanel, "UI/Panel/MyPropertyPanel");
        pathDic.Add(UIPanelType.ShopPanel, "UI/Panel/ShopPanel");
        pathDic.Add(UIPanelType.SetPanel, "UI/Panel/SetPanel");
        pathDic.Add(UIPanelType.JieshaoPanel, "UI/Panel/IntroducePanel");
        pathDic.Add(UIPanelType.TaskPanel, "UI/Panel/TaskPanel");
        pathDic.Add(UIPanelType.MakiNumPanel, "UI/Panel/MakiNumPanel");
        pathDic.Add(UIPanelType.LiangongfangPanel, "UI/Panel/LiangongfangPanel");
        pathDic.Add(UIPanelType.InviteFriendPanel, "UI/Panel/InviteFriendPanel");
        pathDic.Add(UIPanelType.ShopWebPanel, "UI/Panel/ShopWebPanel");
        pathDic.Add(UIPanelType.RealNamePanel, "UI/Panel/RealNamePanel");
        pathDic.Add(UIPanelType.CreateCharacterPanel, "UI/Panel/CreateCharacterPanel");
        pathDic.Add(UIPanelType.MyMijiPanel, "UI/Panel/MyMijiPanel");
        pathDic.Add(UIPanelType.NeiliAuctionPanel, "UI/Panel/NeiliAuctionPanel");
        pathDic.Add(UIPanelType.AuctionInfoPanel, "UI/Panel/AuctionItemInfoPanel");
        pathDic.Add(UIPanelType.MyMenpaiPanel, "UI/Panel/MyMenpaiPanel");
        pathDic.Add(UIPanelType.ChangeMenpaiPanel, "UI/Panel/ChangeMenpaiPanel");
        pathDic.Add(UIPanelType.RankPanel, "UI/Panel/RankPanel");
        pathDic.Add(UIPanelType.ShouyiInfoPanel, "UI/Panel/ShouyiInfoPanel");
        pathDic.Add(UIPanelType.MyAuctionCountInfoPanel, "UI/Panel/MyAuctionCountInfoPanel");
        pathDic.Add(UIPanelType.XiulianJinduPanel, "UI/Panel/XiulianJinduPanel");
        pathDic.Add(UIPanelType.LevelPanel, "UI/Panel/LevelPanel");
        pathDic.Add(UIPanelType.ShopAllPanel, "UI/Panel/ShopAllPanel");
        // LoadPanel is the first panel pushed, from MsgCenter.Start.
        pathDic.Add(UIPanelType.LoadPanel, "UI/Panel/LoadPanel");
        pathDic.Add(UIPanelType.SharePanel, "UI/Panel/ShareUIPanel");
        pathDic.Add(UIPanelType.ShippingInfoPanel, "UI/Panel/ShippingInfoPanel");
        pathDic.Add(UIPanelType.ChangeFightRoomPanel, "UI/Panel/ChangeFightRoomPanel");
        pathDic.Add(UIPanelType.PayPanel, "UI/Panel/PayPanel");
        pathDic.Add(UIPanelType.FightPanel, "UI/Panel/FightPanel");
        pathDic.Add(UIPanelType.AddRoomPanel, "UI/Panel/AddRoomPanel");
        pathDic.Add(UIPanelType.CreateRoomPanel, "UI/Panel/CreateRoomPanel");
        pathDic.Add(UIPanelType.FastMatchingRoomPanel, "UI/Panel/FastMatchingRoomPanel");
        pathDic.Add(UIPanelType.GameOverPanel, "UI/Panel/GameOverPanel");
        pathDic.Add(UIPanelType.CombatPanel, "UI/Panel/CombatPanel");
        pathDic.Add(UIPanelType.PlayerInfoPanel, "UI/Panel/PlayerInfoPanel");
        pathDic.Add(UIPanelType.KickedOutPanel, "UI/Panel/KickedOutPanel");
        pathDic.Add(UIPanelType.SystemMsgPanel, "UI/Panel/SystemMsgPanel");
        pathDic.Add(UIPanelType.FriendsPanel, "UI/Panel/FriendsPanel");
        pathDic.Add(UIPanelType.GetResultPanel, "UI/Panel/GetResultPanel");
        pathDic.Add(UIPanelType.AuctionPanel, "UI/Panel/AuctionPanel");
        pathDic.Add(UIPanelType.DisConnectedPanel, "UI/Panel/DisConnectedPanel");
        pathDic.Add(UIPanelType.DissolvePanel, "UI/Panel/DissolvePanel");
        pathDic.Add(UIPanelType.GuizePanel, "UI/Panel/GuizePanel");
        pathDic.Add(UIPanelType.NeiliBrokeOutPanel, "UI/Panel/NeiliBrokeOutPanel");
        pathDic.Add(UIPanelType.DetailPanel, "UI/Panel/DetailPanel");
        pathDic.Add(UIPanelType.PurChaseHistoryPanel, "UI/Panel/PurChaseHistoryPanel");
        pathDic.Add(UIPanelType.RandNumPanel, "UI/Panel/RandNumPanel");
        pathDic.Add(UIPanelType.DeliverGoodsPanel, "UI/Panel/DeliverGoodsPanel");
        pathDic.Add(UIPanelType.ShowNumsPanel, "UI/Panel/ShowNumsPanel");
        pathDic.Add(UIPanelType.ChangeXFPanel, "UI/Panel/ChangeXFoundPanel");
        pathDic.Add(UIPanelType.PlayerInfoTestPanel, "UI/Panel/PlayerInfoTestPanel");
        pathDic.Add(UIPanelType.ChangeNamePanel, "UI/Panel/ChangeNamePanel");
        pathDic.Add(UIPanelType.kefuUIPanel, "UI/Panel/kefuUIPanel");
        pathDic.Add(UIPanelType.IntoXFoundPanel, "UI/Panel/IntoXFoundPanel");
        pathDic.Add(UIPanelType.ChangeZhenqiPanel, "UI/Panel/ChangeZhenqiPanel");
        pathDic.Add(UIPanelType.ReInPanel, "UI/Panel/ReInPanel");
        pathDic.Add(UIPanelType.ReInNeiliPanel, "UI/Panel/ReInNeiliPanel");
        pathDic.Add(UIPanelType.WESPanel, "UI/Panel/WESPanel");
        pathDic.Add(UIPanelType.MWESPanel, "UI/Panel/MWESPanel");
        pathDic.Add(UIPanelType.ZhenqiChangeWESPanel, "UI/Panel/ZhenqiChangeWESPanel");
        pathDic.Add(UIPanelType.NeiliChangeWESPanel, "UI/Panel/NeiliChangeWESPanel");
        pathDic.Add(UIPanelType.InWESPanel, "UI/Panel/InWESPanel");
        pathDic.Add(UIPanelType.OutWESPanel, "UI/Panel/OutWESPanel");
        pathDic.Add(UIPanelType.InMWESPanel, "UI/Panel/InMWESPanel");
        pathDic.Add(UIPanelType.TongZhengChangePanel, "UI/Panel/EWSExchangePanel");
        pathDic.Add(UIPanelType.CodePanel, "UI/Panel/CodePanel");
        pathDic.Add(UIPanelType.ShopItemPanel, "UI/Panel/ShopItemPanel");
        pathDic.Add(UIPanelType.ForgetPassPanel, "UI/Panel/FindPassPanel");
        // LeavePanel is the panel MsgCenter opens on a double press of Escape.
        pathDic.Add(UIPanelType.LeavePanel, "UI/Panel/LeavePanel");
        pathDic.Add(UIPanelType.AddAdressPanel, "UI/Panel/AddAdressPanel");
        pathDic.Add(UIPanelType.RecordPanel, "UI/Panel/RecordPanel");
        pathDic.Add(UIPanelType.InputPassPanel, "UI/Panel/InputPassPanel");
        pathDic.Add(UIPanelType.NeiliListPanel, "UI/Panel/NeiliListPanel");
        pathDic.Add(UIPanelType.MyMijiRecordPanel, "UI/Panel/MyMijiRecordPanel");
        pathDic.Add(UIPanelType.GetAddressList, "UI/Panel/AddressListPanel");
        pathDic.Add(UIPanelType.TakeOverAddressPanel, "UI/Panel/TakeOverAddressPanel");
        pathDic.Add(UIPanelType.NeiliChangeListPanel, "UI/Panel/NeiliChangeListPanel");
        pathDic.Add(UIPanelType.zhenqiChangeListPanel, "UI/Panel/zhenqiChangeListPanel");
        pathDic.Add(UIPanelType.NewsPanel, "UI/Panel/NewsPanel");
        pathDic.Add(UIPanelType.FeeRecordPanel, "UI/Panel/FeeRecordPanel");
        pathDic.Add(UIPanelType.DuihuanQuanPanel, "UI/Panel/DuihuanQuanPanel");
    }
    /// <summary>
    /// 获取UI窗体
    /// </summary>
    /// <param name="type">窗体类型</param>
    private UIBase GetPanel(UIPanelType type)
    {
        if (panelDic == null)
        {
            panelDic = new Dictionary<UIPanelType, UIBase>();
        }
        UIBase panel;
        // A cached panel is returned as it is, even if hidden, so each type has at most one
        // instance.
        if(panelDic.TryGetValue(type,out panel))
        {
            return panel;
        }

        string path;
        if (pathDic.TryGetValue(type, out path))
        {
            // Resources.Load returns the prefab as an Object; Instantiate copies it, and the cast
            // gives the GameObject.
            GameObject instPanel = Instantiate(Resources.Load(path)) as GameObject;
            // The clone is named after the enum value, for example LoadPanel(Clone), whatever the
            // prefab file is called.
            instPanel.name = type.ToString() + "(Clone)";
            // worldPositionStays false keeps the prefab's local position, scale and anchors
            // relative to the canvas panel instead of preserving its world placement.
            instPanel.transform.SetParent(CanvasTransform, false);
            // The prefab's root must carry a UIBase component. It is cached first and then fetched
            // again for the return value.
            panelDic.Add(type, instPanel.GetComponent<UIBase>());
            return instPanel.GetComponent<UIBase>();
        }
        // Types without a path yield null.
        return null;
    }

   
}
