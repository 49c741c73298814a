/*
 * Shows another player's profile and offers add-friend, kick and close actions. Data arrives
 * through the ShowPlayerInfo UI event; setInfo fills the texts and keeps the player's id in ID for
 * the two request handlers. Each request is serialized with LitJson and dispatched to the NET
 * area, then the panel pops itself without waiting for a reply. Entering and resuming scales the
 * Bg rect in; pausing and exiting scales it out and hides the backdrop image.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;

/// <summary>
/// 玩家信息
/// </summary>
public class PlayerInfoPanel : UIBase {

    /// <summary>
    /// 添加好友
    /// </summary>
    private Button addFriendBtn;

    /// <summary>
    /// 踢出房间
    /// </summary>
    private Button outBtn;

    /// <summary>
    /// 返回
    /// </summary>
    private Button backBtn;

    /// <summary>
    /// 背景
    /// </summary>
    private RectTransform bgRect;

    /// <summary>
    /// 背景色
    /// </summary>
    private Image imageBg;

    /// <summary>
    /// 门派
    /// </summary>
    private Text menpai;

    /// <summary>
    /// 昵称
    /// </summary>
    private Text nickName;

    /// <summary>
    /// 内力值
    /// </summary>
    private Text neiliValue;
    /// <summary>
    /// ID
    /// </summary>
    private Text id;
    
    /// <summary>
    /// ID
    /// </summary>
    private string ID;

    /// <summary>
    /// 胜利局数
    /// </summary>
    private Text winValue;
    
    /// <summary>
    /// Children are found by hierarchy path, so a renamed or moved child makes Find return null and
    /// the following GetComponent throws.
    /// </summary>
    private void Awake() {

        //获取玩家信息结果
        Bind(UIEvent.ShowPlayerInfo);

        addFriendBtn = base.transform.Find("Bg/AddFriendBtn").GetComponent<Button>();
        outBtn = base.transform.Find("Bg/OutBtn").GetComponent<Button>();
        backBtn = base.transform.Find("Bg/CloseBtn").GetComponent<Button>();
        bgRect = base.transform.Find("Bg").GetComponent<RectTransform>();
        // The Image sits on the panel root itself, not under Bg; playForward and playBack switch
        // it on and off.
        imageBg = base.transform.GetComponent<Image>();

        menpai = base.transform.Find("Bg/HeadBg/Menpai").GetComponent<Text>();
        nickName = base.transform.Find("Bg/HeadBg/NickName").GetComponent<Text>(); ;
        neiliValue = base.transform.Find("Bg/Neili/NeiliValue").GetComponent<Text>(); ;
        id = base.transform.Find("Bg/HeadBg/ID").GetComponent<Text>(); ;

        winValue = base.transform.Find("Bg/Win/WinValue").GetComponent<Text>(); ;
    }

    void Start() {
        addListener();
    }

    /// <summary>
    /// The payload is cast directly, so any message other than a ReceivePlayerInfoModel throws
    /// InvalidCastException.
    /// </summary>
    public override void Execute(int eventCode, object message) {
        switch (eventCode) {
            case UIEvent.ShowPlayerInfo:
                setInfo((ReceivePlayerInfoModel)message);
                break;
        }
    }


    /// <summary>
    /// 信息
    /// </summary>
    private void setInfo(ReceivePlayerInfoModel model) {

        //门派
        if (model.data.menpai.Equals("0")) {
            // A sect value of "0" is shown as "none"; any other value is printed as received.
            menpai.text = "门派：无";
        } else {
            menpai.text = "门派：" + model.data.menpai;
        }
        //昵称
        nickName.text = "昵称：" + model.data.nickname;
        //id
        id.text = "ID：" + model.data.id;
        
        // ID keeps the id as a string for click_OutBtn and click_InviteBtn, which send whatever
        // the latest setInfo stored, or null if no info has arrived yet.
        ID = model.data.id.ToString();
        
        
        //获胜场次
        winValue.text = model.data.win.ToString();
        //内力
        neiliValue.text = model.data.game_neili.ToString();
        
        
        
        // Only when FightPanel.isLeizhu is true is the kick button shown. Then add-friend sits at
        // x=123 and kick at x=-123, both at y=-150; otherwise add-friend is centred at x=0.
        if(!FightPanel.isLeizhu) {
            outBtn.gameObject.SetActive(false);
            addFriendBtn.transform.localPosition = new Vector3(0,-150,0);
        } else {
            outBtn.gameObject.SetActive(true);
            addFriendBtn.transform.localPosition = new Vector3(123, -150, 0);
            outBtn.transform.localPosition = new Vector3(-123,-150,0);
        }
        
        
    }

    
    /// <summary>
    /// 添加监听
    /// </summary>
    private void addListener() {
        // Listeners are added in Start, after Awake has assigned all three buttons.
        addFriendBtn.onClick.AddListener(click_InviteBtn);
        outBtn.onClick.AddListener(click_OutBtn);
        backBtn.onClick.AddListener(click_BackBtn);
    }

    /// <summary>
    /// 移除监听
    /// </summary>
    private void removeListener() {
        addFriendBtn.onClick.RemoveListener(click_InviteBtn);
        outBtn.onClick.RemoveListener(click_OutBtn);
        backBtn.onClick.RemoveListener(click_BackBtn);
    }
    
    private void click_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }
    
    private void click_OutBtn()
    {
        ClickAnim(outBtn);
        // The kick request carries the stored player ID and FightPanel.curRoomId.
        KickedOutPlayerCode mail = new KickedOutPlayerCode(FightEvent.KickedPlayer,ID,FightPanel.curRoomId);

        Dispatch(AreaCode.NET,MsgEventCode.NET_MSG_Event,JsonMapper.ToJson(mail));
        
        UIManager.Instance.PopPanel();
    }
    
    /// <summary>
    /// 点击添加好友
    /// </summary>
    private void click_InviteBtn()
    {
        ClickAnim(addFriendBtn);
        // The sender id is read from PlayerPrefs "LocalId", the key PlayerInfoWWW writes on a
        // successful login; GetInt returns 0 if it was never set.
        AddFriendCode mail = new AddFriendCode(FightEvent.InviteFriends,PlayerPrefs.GetInt("LocalId"),ID);

        Dispatch(AreaCode.NET,MsgEventCode.NET_MSG_Event,JsonMapper.ToJson(mail));
        
        UIManager.Instance.PopPanel();
    }
    
    // 事件
    public override void OnEnter() {
        playForward();
    }

    public override void OnPause() {
        playBack();
    }

    public override void OnResume() {
        playForward();
    }

    public override void OnExit() {
        playBack();
    }


    /// <summary>
    /// The GameObject is activated together with the scale-in, so the tween runs on a visible
    /// object.
    /// </summary>
    private void playForward()
    {
        GameTool.Panel_AnimScale(bgRect, true);
        imageBg.enabled = true;
        this.gameObject.SetActive(true);
    }

    private void playBack()
    {
        GameTool.Panel_AnimScale(bgRect, false);
        imageBg.enabled = false;
        // The inherited method "active" runs only after Duration seconds, leaving that long for
        // the scale-out tween.
        base.Invoke("active", Duration);
    }
}
