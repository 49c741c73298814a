using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 角色基类
/// </summary>
public class CharacterBase : MonoBase
{
    private List<int> list = new List<int>();

    /// <summary>
    /// 绑定方法
    /// </summary>
    protected void Bind(params int[] eventCodes)
    {
        // Codes accumulate, and each Bind call registers the whole list with the manager again.
        list.AddRange(eventCodes);
        CharacterManager.Instance.Add(list.ToArray(), this);
    }

    /// <summary>
    /// 解绑方法
    /// </summary>
    protected void UnBind()
    {
        // Remove must see the codes before Clear empties the list.
        CharacterManager.Instance.Remove(list.ToArray(), this);
        list.Clear();
    }

    /// <summary>
    /// 销毁方法
    /// </summary>
    public virtual void OnDestory()
    {
        if (list!=null)
        {
            list.Clear();
        }
    }

    /// <summary>
    /// 派发消息
    /// </summary>
    /// <param name="areaCode">事件区域码</param>
    /// <param name="eventCode">事件码</param>
    /// <param name="message">消息</param>
    public void Dispacth(int areaCode,int eventCode,object message)
    {
        MsgCenter.Instance.Dispatch(areaCode, eventCode, message);
    }

    /// <summary>
    /// 按钮左缩放及音效
    /// </summary>
    protected void ClickAnim(Button btn)
    {
        GameTool.Button_AnimScale(btn);
        
        // Area 1, event 0 and the clip name "Button_01" match UIBase.ClickAnim, so both click
        // paths reach the same handler.
        Dispacth(AreaCode.AUDIO, AudioEvent.AUDIO_BUTTON, "Button_01");

    }
    
}
