using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// WWW基类
/// </summary>
public class WWWBase : MonoBase
{
    private List<int> list = new List<int>();

    /// <summary>
    /// 绑定方法
    /// </summary>
    protected void Bind(params int[] eventCodes)
    {
        // Codes accumulate, and each Bind call registers the whole list with WWWManager again.
        list.AddRange(eventCodes);
        WWWManager.Instance.Add(list.ToArray(), this);
    }

    /// <summary>
    /// 解绑方法
    /// </summary>
    protected void UnBind()
    {
        // Remove must see the codes before Clear empties the list.
        WWWManager.Instance.Remove(list.ToArray(), this);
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
