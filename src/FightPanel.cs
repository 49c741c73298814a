/*
 * Shows the fight room. A TriggerRoom event stores the room id and isLeizhu in static fields,
 * hides the countdown and the mask, and dispatches an IdentityModel to the CHARACTER area.
 * Countdown events show TimeBg with the message text or hide it. DissolveMask toggles the mask.
 * Leaving sends a MyExitRoom message over the NET area. The exit button also pushes
 * ChangeFightRoomPanel, dispatches JoinHall and hides this panel.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// 战斗房间界面
/// </summary>
public class FightPanel : UIBase
{
    /// <summary>
    /// 当前房间号
    /// </summary>
    public static string curRoomId;
    /// <summary>
    /// 自己是否是擂主
    /// </summary>
    public static bool isLeizhu;

    Text roomIdText;
    GameObject timeBg;
    Text timeText;
    GameObject mask;
    Button exitBtn;

    void Awake()
    {
        Bind(UIEvent.TriggerRoom, UIEvent.FightTimeOut, UIEvent.CloseFightTimeOut, UIEvent.FightGameOver,
            UIEvent.ResetPanel, UIEvent.DissolveMask, UIEvent.CloseFightPanel, UIEvent.ExitRoom);
        roomIdText = transform.Find("RoomId").GetComponent<Text>();
        timeBg = transform.Find("TimeBg").gameObject;
        timeText = transform.Find("TimeBg/Text").GetComponent<Text>();
        mask = transform.Find("Mask").gameObject;
        exitBtn = transform.Find("ExitBtn").GetComponent<Button>();
    }

    void Start()
    {
        exitBtn.onClick.AddListener(click_ExitBtn);
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.TriggerRoom:
                // The cast throws if the message is not a ReceiveRoomModel.
                setRoom((ReceiveRoomModel)message);
                break;
            case UIEvent.FightTimeOut:
                timeBg.SetActive(true);
                timeText.text = message.ToString();
                break;
            case UIEvent.CloseFightTimeOut:
            case UIEvent.FightGameOver:
                timeBg.SetActive(false);
                break;
            case UIEvent.DissolveMask:
                mask.SetActive((bool)message);
                break;
            case UIEvent.ResetPanel:
            case UIEvent.CloseFightPanel:
                // ResetPanel and CloseFightPanel only deactivate the object, so the static fields
                // keep the last room's values.
                gameObject.SetActive(false);
                break;
            case UIEvent.ExitRoom:
                exitRoom();
                break;
        }
    }

    void setRoom(ReceiveRoomModel model)
    {
        curRoomId = model.data.rId;
        // Only the value 1 counts; 0, 2 or any other value leaves isLeizhu false.
        isLeizhu = model.data.isbanker == 1;
        roomIdText.text = "房间号：" + curRoomId;
        timeBg.SetActive(false);
        mask.SetActive(false);
        Dispatch(AreaCode.CHARACTER, CharacterEvent.Identity, new IdentityModel(isLeizhu, curRoomId));
    }

    /// <summary>
    /// 发送离开房间
    /// </summary>
    void exitRoom()
    {
        // The room id sent is MsgCenter.Rid, not the curRoomId that setRoom stores.
        MessageCode msg = new MessageCode(FightEvent.MyExitRoom, MsgCenter.Rid, PlayerPrefs.GetInt("LocalId").ToString());
        Dispatch(AreaCode.NET, MsgEventCode.NET_MSG_Event, JsonMapper.ToJson(msg));
    }

    void click_ExitBtn()
    {
        ClickAnim(exitBtn);
        exitRoom();
        UIManager.Instance.PushPanel(UIPanelType.ChangeFightRoomPanel);
        Dispatch(AreaCode.UI, UIEvent.JoinHall, null);
        gameObject.SetActive(false);
    }

    public override void OnEnter()
    {
        gameObject.SetActive(true);
    }

    public override void OnExit()
    {
        gameObject.SetActive(false);
    }
}
