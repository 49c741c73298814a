/*
 * Static registry that maps each EEventType to one multicast callback. Handlers added for a type
 * run together, in the order they were added, when BroadCast fires that type.
 */
using System.Collections.Generic;

public class ListenerCenter {
    public delegate void DelCallBack();
    public static Dictionary<EEventType, DelCallBack> Dic = new Dictionary<EEventType, DelCallBack>();

    /// <summary>
    /// 使用Delegate添加监听
    /// </summary>
    /// <param name="eventType">消息类型</param>
    /// <param name="handler">处理回调方法</param>
    public static void AddListener(EEventType eventType, DelCallBack handler) {
        // The key is seeded with null first because += on a missing key would read it and throw.
        if (!Dic.ContainsKey(eventType)) {
            Dic.Add(eventType, null);
        }
        // Adding the same handler twice makes it run twice on each broadcast.
        Dic[eventType] += handler;
    }

    /// <summary>
    /// 使用Delegate移除监听（全部移除）
    /// </summary>
    public static void RemoveAllListener() {
        Dic.Clear();
    }

    /// <summary>
    /// 使用Delegate移除监听
    /// </summary>
    /// <param name="eventType">消息类型</param>
    /// <param name="handler">处理回调方法</param>
    public static void RemoveListener(EEventType eventType, DelCallBack handler) {
        if (Dic.ContainsKey(eventType)) {
            // Removing the last handler leaves the key in place with a null value, which BroadCast
            // skips.
            Dic[eventType] -= handler;
        }
    }

    /// <summary>
    /// 广播
    /// </summary>
    public static void BroadCast(EEventType eventType) {
        DelCallBack del;
        if (Dic.TryGetValue(eventType, out del)) {
            if (del != null) {
                del();
            }
        }
    }
}
