/*
 * Keeps a socket client to the game server and routes its traffic on the main thread. StartConect
 * creates the client and starts two coroutines that share the isOpenPanel, isReconnecting and time
 * fields. One coroutine checks the link every 3 seconds and rebuilds the client when it drops. The
 * other counts down to quitting while the disconnect prompt stays up. After a reconnect,
 * InitNetInfo runs an HTTP status check before the UI is restored. Each frame Update drains
 * received messages, and Execute sends outgoing text for NET_MSG_Event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NetManager : ManagerBase
{
    public static NetManager Instance = null;
    
    public bool isJoinHall;

    /// <summary>
    /// isReconnecting is true while a reconnect is pending, not while the link is up.
    /// </summary>
    bool isReconnecting = false;
    /// <summary>
    /// Set when the disconnect prompt is first shown, so the prompt appears once per outage; while
    /// it is true, the countdown runs toward quitting.
    /// </summary>
    bool isOpenPanel = false;

    /// <summary>
    /// Receives FIGHT messages and is told when a reconnect completes.
    /// </summary>
    private HandlerBase fightHandler = new FightHandler();

    /// <summary>
    /// Seconds left before quitting; reset to 30 whenever isOpenPanel is false and when EndConect
    /// runs.
    /// </summary>
    int time = 30;

    public ClientPeer client;
    private void Awake()
    {
        Instance = this;
        // Registers this manager for NET_MSG_Event through the inherited Add; Execute handles that
        // code.
        Add(MsgEventCode.NET_MSG_Event, this);
    }
    void Start()
    {
        
    }

    /// <summary>
    /// 开始链接
    /// </summary>
    public void StartConect() {
        // The server address comes from the GAME_SERVER_IP environment variable, with a fixed
        // fallback, on port 8088.
        client = new ClientPeer(System.Environment.GetEnvironmentVariable("GAME_SERVER_IP") ?? "203.0.113.10", 8088);

        client.Conect();
        StartCoroutine(conected());
        StartCoroutine(countDownTime());
    }

    /// <summary>
    /// 结束链接
    /// </summary>
    public void EndConect() {
        client.DisConect();
        time = 30;
        // Stops both watcher coroutines and any InitNetInfo still running.
        StopAllCoroutines();
    }

    /// <summary>
    /// 30秒关闭程序倒计时
    /// </summary>
    /// <returns></returns>
    IEnumerator countDownTime() {

        while (true) {
            yield return 0;
            while (true) {
                // Trace: starting at 30, each pass waits 1 second and decrements, so time reaches
                // 0 after 30 seconds, and the next pass waits one more second before quitting.
                if (isOpenPanel) {
                    yield return new WaitForSeconds(1f);
                    if (time > 0) {
                        time--;
                        continue;
                    }
                    Debug.Log("退出游戏");
                    Application.Quit();
                    break;
                } else {
                    // Reset every frame while no prompt is open, so a later outage always starts a
                    // fresh count.
                    time = 30;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 重连服务器
    /// </summary>
    /// <returns></returns>
    IEnumerator conected() {
        while (true) {
            yield return new WaitForSeconds(3f);
            if (!client.Connected()) {
                // This guard limits the prompt to one showing per outage, but the wait panel opens
                // on every attempt.
                if (!isOpenPanel) {
                    MsgCenter.Instance.Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "与服务器的连接已经断开！");
                    isOpenPanel = true;
                }
                WaitPanel.Instance.OpensSocket("正在尝试与服务器重新连接...");
                isReconnecting = true;
                client.DisConect();

                

                // Each failed attempt waits 3 plus 1 seconds, so retries come about every 4
                // seconds.
                yield return new WaitForSeconds(1f);

                client = new ClientPeer(System.Environment.GetEnvironmentVariable("GAME_SERVER_IP") ?? "203.0.113.10", 8088);

                client.Conect();
                
            } else {
                if (client.Connected() && isReconnecting) {
                    // Waits for the HTTP status check to finish before closing the wait panel.
                    yield return StartCoroutine(InitNetInfo());

                    WaitPanel.Instance.Close();

                    fightHandler.DisConnected();
                    UIManager.Instance.PushPanel(UIPanelType.DisConnectedPanel);
                    
                    // Clearing isOpenPanel makes countDownTime reset time to 30 on its next frame,
                    // which cancels the pending quit.
                    isOpenPanel = false;
                    isReconnecting = false;
                }
            }
            

        }
    }

    /// <summary>
    /// 初始化网络游戏信息
    /// </summary>
    /// <returns></returns>
    IEnumerator InitNetInfo() {
        WWWForm wwwFrom = new WWWForm();
        // If no token was saved, GetString returns an empty string, which is then posted as is.
        wwwFrom.AddField("token", PlayerPrefs.GetString(PlayerLoaclInfoConst.LocalToken));
        WWW www = new WWW("https://game-api.example/api.php/index/init_game_status.html", wwwFrom);

        yield return www;

        if (www.error != null) {
            Debug.LogError("初始化五行游戏状态："+www.error);
        } else {
            LitJson.JsonReader reader = new LitJson.JsonReader(www.text);
            LitJson.JsonData data = LitJson.JsonMapper.ToObject(reader);
            // Only a status of "1" enables the PK button; any other value shows the failure
            // prompt.
            if (data["status"].ToString().Equals("1")) {
                MsgCenter.Instance.Dispatch(AreaCode.UI, UIEvent.PkBtnEnable, true);
            } else {
                MsgCenter.Instance.Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "初始化数据失败！");
            }
        }
    }

    /// <summary>
    /// 销毁方法
    /// </summary>
    private void OnDestroy()
    {
        if (client != null)
        {
            client.DisConect();
        }
            
    }

    //监听接收的信息协议
    private void Update()
    {
        // Nothing is polled before StartConect has created a client.
        if (client == null) { return; }
        // Drains the whole queue in one frame, so every received message is handled on the main
        // thread.
        while (client.SocketMsgQueue.Count > 0)
        {
            SocketMsg msg = client.SocketMsgQueue.Dequeue();
            processSocketMsg(msg);
        }
    }

    /// <summary>
    /// 接收协议解包
    /// </summary>
    /// <param name="msg"></param>
    private void processSocketMsg(SocketMsg msg)
    {
        int opCode = msg.OpCode;
        switch (opCode)
        {
            // ACCOUNT, USER and MATCH are accepted but not handled, and any other code, such as
            // CHAT, matches no case.
            case OpCode.ACCOUNT:
                break;
            case OpCode.USER:
                break;
            case OpCode.MATCH:
                
                break;
            case OpCode.FIGHT:
                fightHandler.OnReceive(msg.SubCode, msg.Value);
                break;
        }
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case MsgEventCode.NET_MSG_Event:
                // Appends "#" to the message text before sending.
                client.Send(message.ToString() + "#");
                break;
        }
    }
}
