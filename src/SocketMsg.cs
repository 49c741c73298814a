using UnityEngine;

/// <summary>
/// 消息类
/// </summary>
public class SocketMsg
{
    public SocketMsg() { }
    /// <summary>
    /// Value may be null; EncodeMsg then writes only the two codes.
    /// </summary>
    public SocketMsg(int opCode, int subCode, string value)
    {
        OpCode = opCode;
        SubCode = subCode;
        Value = value;
    }
    /// <summary>
    /// 功能码
    /// </summary>
    public int OpCode { get; set; }
    /// <summary>
    /// 操作码
    /// </summary>
    public int SubCode { get; set; }
    /// <summary>
    /// 数据
    /// </summary>
    public string Value { get; set; }
}
