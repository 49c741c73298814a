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
        Bind((int)UIEvent.TriggerRoom, (int)UIEvent.FightTimeOut, (int)UIEvent.CloseFightTimeOut, (int)UIEvent.FightGameOver,
            (int)UIEvent.ResetPanel, (int)UIEvent.DissolveMask, (int)UIEvent.CloseFightPanel, (int)UIEvent.ExitRoom);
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
            case (int)UIEvent.TriggerRoom:
                setRoom((ReceiveRoomModel)message);
                break;
            case (int)UIEvent.FightTimeOut:
                timeBg.SetActive(true);
                timeText.text = message.ToString();
                break;
            case (int)UIEvent.CloseFightTimeOut:
            case (int)UIEvent.FightGameOver:
                timeBg.SetActive(false);
                break;
            case (int)UIEvent.DissolveMask:
                mask.SetActive((bool)message);
                break;
            case (int)UIEvent.ResetPanel:
            case (int)UIEvent.CloseFightPanel:
                gameObject.SetActive(false);
                break;
            case (int)UIEvent.ExitRoom:
                exitRoom();
                break;
        }
    }

    void setRoom(ReceiveRoomModel model)
    {
        curRoomId = model.data.rId;
        isLeizhu = model.data.isbanker == 1;
        roomIdText.text = "房间号：" + curRoomId;
        timeBg.SetActive(false);
        mask.SetActive(false);
        Dispatch((int)AreaCode.CHARACTER, (int)CharacterEvent.Identity, new IdentityModel(isLeizhu, curRoomId));
    }

    /// <summary>
    /// 发送离开房间
    /// </summary>
    void exitRoom()
    {
        MessageCode msg = new MessageCode((int)FightEvent.MyExitRoom, MsgCenter.Rid, PlayerPrefs.GetInt("LocalId").ToString());
        Dispatch((int)AreaCode.NET, 0, JsonMapper.ToJson(msg));
    }

    void click_ExitBtn()
    {
        ClickAnim(exitBtn);
        exitRoom();
        UIManager.Instance.PushPanel(UIPanelType.ChangeFightRoomPanel);
        Dispatch((int)AreaCode.UI, (int)UIEvent.JoinHall, null);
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
