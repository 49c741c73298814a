using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 音频基类
/// </summary>
public class AudioBase : MonoBase
{
    private List<int> list = new List<int>();

    /// <summary>
    /// 绑定方法
    /// </summary>
    protected void Bind(params int[] eventCodes)
    {
        // Codes accumulate across Bind calls and the whole list is re-registered each time, so a
        // second Bind passes the earlier codes to Add again.
        list.AddRange(eventCodes);
        AudioManager.Instance.Add(list.ToArray(), this);
    }

    /// <summary>
    /// 解绑方法
    /// </summary>
    protected void UnBind()
    {
        // Remove runs before Clear because it still needs the codes in the list.
        AudioManager.Instance.Remove(list.ToArray(), this);
        list.Clear();
    }

    /// <summary>
    /// 销毁方法
    /// </summary>
    public virtual void OnDestory()
    {
        if (list != null)
        {
            UnBind();
        }
    }

    /// <summary>
    /// 派发消息
    /// </summary>
    /// <param name="areaCode">事件区域码</param>
    /// <param name="eventCode">事件码</param>
    /// <param name="message">消息</param>
    public void Dispatch(int areaCode, int eventCode, object message)
    {
        MsgCenter.Instance.Dispatch(areaCode, eventCode, message);
    }
}
