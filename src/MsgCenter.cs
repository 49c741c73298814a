/*
 * Root component that starts the app. In Awake it becomes the shared Instance and adds the UI,
 * audio, character, net and WWW managers to its own GameObject; in Start it opens the loading
 * panel. Dispatch sends an event to the manager chosen by area code, and Update watches for a
 * double press of Escape to open the leave panel.
 */
using UnityEngine;
using System;

/// <summary>
/// 消息中心类
/// </summary>
public class MsgCenter : MonoBase
{
    /// <summary>
    /// 单例
    /// </summary>
    public static MsgCenter Instance;
    public static string ID;
    public static string Rid;
    /// <summary>
    /// 设备唯一标识符
    /// </summary>
    [NonSerialized]
    public string Identifier;
    /// <summary>
    /// 返回键的双击处理
    /// </summary>
    private float doubleClickStart;
    private float doubleClickTime = 1f;
    public static bool isLeave = true;

    private void Awake()
    {
        // The managers are added here, in Awake, so that UIManager's own Awake has already set its
        // Instance and panel paths before Start uses them.
        Instance = this;
        // 为MsgCenter添加管理类组件
        gameObject.AddComponent<UIManager>();
        gameObject.AddComponent<AudioManager>();
        gameObject.AddComponent<CharacterManager>();
        gameObject.AddComponent<NetManager>();
        gameObject.AddComponent<WWWManager>();
        // Identifier is NonSerialized, so Unity does not store it with the scene; it is read from
        // the device on each Awake.
        Identifier = SystemInfo.deviceUniqueIdentifier;
    }
    
    private void Start()
    {
        UIManager.Instance.PushPanel(UIPanelType.LoadPanel);
    }

    private void Update()
    {
        OnDoubleClickQuit();
    }
    /// <summary>
    /// Android实机运行时，连续按返回键两次弹出退出窗口
    /// </summary>
    private void OnDoubleClickQuit()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Example: a release at 10.0 s records the start. Another release at 10.6 s is within
            // doubleClickTime of 1 s and later than the start, so the leave panel opens; a release
            // at 11.5 s instead begins a new pair.
            if (Time.time - doubleClickStart > doubleClickTime)
            {
                doubleClickStart = Time.time;
            }
            else if (Time.time > doubleClickStart)
            {
                if (isLeave)
                {
                    // isLeave stays false after this, so further double presses open nothing until
                    // it is set back to true.
                    isLeave = false;
                    UIManager.Instance.PushPanel(UIPanelType.LeavePanel);
                }
            }
        }
    }

    /// <summary>
    /// 事件派发
    /// </summary>
    /// <param name="areaCode">区域码</param>
    /// <param name="eventCode">事件码</param>
    /// <param name="message">参数</param>
    public void Dispatch(int areaCode, int eventCode, object message)
    {
        // Area codes without a case are ignored silently.
        switch (areaCode)
        {
            case AreaCode.UI:
                UIManager.Instance.Execute(eventCode, message);
                break;
            case AreaCode.AUDIO:
                AudioManager.Instance.Execute(eventCode, message);
                break;
            case AreaCode.CHARACTER:
                CharacterManager.Instance.Execute(eventCode, message);
                break;
            case AreaCode.NET:
                NetManager.Instance.Execute(eventCode, message);
                break;
            case AreaCode.WWW:
                WWWManager.Instance.Execute(eventCode, message);
                break;
            default:
                break;
        }
    }



}
