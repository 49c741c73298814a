/*
 * Pop-up shown for a lost connection, with a single back button. If NetManager reports that the
 * hall was joined, back pushes the room-change panel and tells the UI to join the hall; otherwise
 * it only closes this panel. The box scales in on enter and resume and out on pause and exit.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class DisConnectedPanel : UIBase
{
    private Button backBtn;
    private RectTransform bgRect;
    void Awake()
    {
        bgRect = (RectTransform)transform.Find("Bg");
        backBtn = transform.Find("Bg/BackBtn").GetComponent<Button>();
    }

    private void Start()
    {
        addListener();
    }

    void addListener()
    {
        backBtn.onClick.AddListener(click_BackBtn);
    }

    void removeListener()
    {
        backBtn.onClick.RemoveListener(click_BackBtn);
    }

    private void sendExit()
    {
        // The exit message carries the current room id and the local player id, which is stored as
        // an int and sent in text form; it goes to the network area as JSON.
        MessageCode msg = new MessageCode(FightEvent.MyExitRoom, MsgCenter.Rid, PlayerPrefs.GetInt("LocalId").ToString());
        string json = JsonMapper.ToJson(msg);
        MsgCenter.Instance.Dispatch(AreaCode.NET, MsgEventCode.NET_MSG_Event, json);
    }

    void click_BackBtn()
    {
        ClickAnim(backBtn);
        if (NetManager.Instance.isJoinHall)
        {
            UIManager.Instance.PushPanel(UIPanelType.ChangeFightRoomPanel);
            Dispatch(AreaCode.UI, UIEvent.JoinHall, null);
        }
        else
        {
            UIManager.Instance.PopPanel();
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
        GameTool.Panel_AnimScale(bgRect, true);
        gameObject.SetActive(true);
    }

    void playBack()
    {
        GameTool.Panel_AnimScale(bgRect, false);
        // active runs only after Duration, once the shrink animation has had that long to play.
        Invoke("active", Duration);
    }
}
