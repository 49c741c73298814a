using UnityEngine;

/// <summary>
/// MonoBehavior的子类基类
/// </summary>
public class MonoBase : MonoBehaviour {

    /// <summary>
    /// 执行事件
    /// </summary>
    /// <param name="eventCode">事件码</param>
    /// <param name="message">参数</param>
    public virtual void Execute(int eventCode, object message)
    {

    }

}
