/*
 * Base for area managers that forward an event code to every MonoBase registered for it. Listeners
 * sign up and leave per code with Add and Remove, either for one code or for an array of codes.
 * Execute, which MsgCenter.Dispatch calls on the manager for an area, calls Execute on each
 * listener in the order they were added.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 管理器基类
/// </summary>
public class ManagerBase : MonoBase {

    //由事件码对应一个队列(存储监听此事件码的脚本，以待事件调用时对象)
    private Dictionary<int, List<MonoBase>> dic = new Dictionary<int, List<MonoBase>>();

    /// <summary>
    /// 执行事件
    /// </summary>
    /// <param name="eventCode">事件码</param>
    /// <param name="message">参数</param>
    public override void Execute(int eventCode, object message)
    {
        // An unregistered code only logs an error, and so does a code whose last listener has been
        // removed.
        if (!dic.ContainsKey(eventCode))
        {
            Debug.LogError(eventCode + "该事件没有注册！");
            return;
        }
        List<MonoBase> list = dic[eventCode];
        for (int i = 0; i < list.Count; i++)
        {
            list[i].Execute(eventCode, message);
        }
    }

    /// <summary>
    /// 添加事件监听
    /// </summary>
    /// <param name="eventCode">监听事件码</param>
    /// <param name="mono">监听对象</param>
    public void Add(int eventCode, MonoBase mono)
    {
        List<MonoBase> list = null;
        // Duplicates are not checked, so an object added twice for one code is called twice per
        // event.
        if (!dic.ContainsKey(eventCode))
        {
            list = new List<MonoBase>();
            list.Add(mono);
            dic.Add(eventCode, list);
            return;
        }
        list = dic[eventCode];
        list.Add(mono);
    }
    /// <summary>
    /// 添加监听事件多个
    /// </summary>
    /// <param name="eventCodes">监听事件码</param>
    /// <param name="mono">监听对象</param>
    public void Add(int[] eventCodes, MonoBase mono)
    {
        for (int i = 0; i < eventCodes.Length; i++)
        {
            Add(eventCodes[i], mono);
        }
    }

    /// <summary>
    /// 取消事件监听
    /// </summary>
    /// <param name="eventCode">取消监听事件码</param>
    /// <param name="mono">取消监听的对象</param>
    public void Remove(int eventCode, MonoBase mono)
    {
        if (!dic.ContainsKey(eventCode))
        {
            Debug.LogError(eventCode + "--该事件没有注册过，无法移除！");
            return;
        }
        List<MonoBase> list = dic[eventCode];
        // When the object is the only listener, the key is dropped entirely. Otherwise List.Remove
        // takes out its first occurrence and does nothing if the object is absent.
        if (list.Count == 1 && list[0] == mono)
        {
            dic.Remove(eventCode);
        }
        else
        {
            list.Remove(mono);
        }
    }
    /// <summary>
    /// 取消监听
    /// </summary>
    /// <param name="eventCodes">取消监听事件码</param>
    /// <param name="mono">取消监听的对象</param>
    public void Remove(int[] eventCodes, MonoBase mono)
    {
        for (int i = 0; i < eventCodes.Length; i++)
        {
            Remove(eventCodes[i], mono);
        }
    }
}
