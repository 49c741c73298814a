/*
 * Post-match panel that remembers the room id broadcast by SetRoomId. The result button sends a
 * GetMyResult request, carrying that id and the stored LocalId as JSON, to the network area. The
 * exit button pops this panel and dispatches CloseFightPanel with a null message.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetResultPanel: UIBase {
    private string curRoomId;
    private Button getResultBtn;
    private Button exitRoomBtn;
    private RectTransform bg;
    private void Awake() {
        Bind(UIEvent.SetRoomId);
        getResultBtn = transform.Find("Bg/ResultBtn").GetComponent<Button>();
        exitRoomBtn = transform.Find("Bg/ExitRoomBtn").GetComponent<Button>();
        bg = transform.Find("Bg").GetComponent<RectTransform>();
    }

    private void Start() {
        addListener();
    }
     public override void Execute(int eventCode, object message) {
        // 获取房间号广播
        if(eventCode==UIEvent.SetRoomId){
            // Kept until the next broadcast; if none has arrived, the request is built with a null
            // room id.
            curRoomId=message.ToString();
        }
    }
    private void addListener() {
        getResultBtn.onClick.AddListener(click_ResultBtn);
        exitRoomBtn.onClick.AddListener(click_ExitRoomBtn);
    }
    private void removeListener() {
        getResultBtn.onClick.RemoveListener(click_ResultBtn);
        exitRoomBtn.onClick.RemoveListener(click_ExitRoomBtn);
    }
    private void click_ResultBtn() {
        ClickAnim(getResultBtn);
        // The local id is read from PlayerPrefs at click time and sent as a string; GetInt yields
        // 0 when the key is absent.
        MessageCode code=new MessageCode(FightEvent.GetMyResult,curRoomId,PlayerPrefs.GetInt("LocalId").ToString());
        // 获取赛事成绩
        string sendData=LitJson.JsonMapper.ToJson(code);
        Dispatch(AreaCode.NET, MsgEventCode.NET_MSG_Event, sendData);
    }
    private void click_ExitRoomBtn() {
        ClickAnim(exitRoomBtn);
        // Pops this panel before asking for the fight panel to close.
        UIManager.Instance.PopPanel();
        Dispatch(AreaCode.UI,UIEvent.CloseFightPanel,null);
    }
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
    //播放窗体的动画
    private void playForward() {
        gameObject.SetActive(true);
        GameTool.Panel_AnimScale(bg, true);
    }
    private void playBack() {
        Invoke("active", Duration);

        GameTool.Panel_AnimScale(bg, false);
    }
}
