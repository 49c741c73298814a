/*
 * Numbers the areas that MsgCenter.Instance.Dispatch takes as its first argument, for example
 * AreaCode.AUDIO in LoginAnimControl; each value must stay distinct.
 */
using UnityEngine;

public class AreaCode
{
    /// <summary>
    /// 表示消息传递的区域
    /// </summary>
    public const int UI = 0;
    /// <summary>
    /// 表示处理音频的区域
    /// </summary>
    public const int AUDIO = 1;

    /// <summary>
    /// 表示处理角色逻辑的区域
    /// </summary>
    public const int CHARACTER = 2;

    /// <summary>
    /// 表示处理网络的区域
    /// </summary>
    public const int NET = 3;

    /// <summary>
    /// 表示WWW请求的区域
    /// </summary>
    public const int WWW = 4;
}
