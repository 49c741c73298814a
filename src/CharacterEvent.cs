/*
 * Event codes for the character area, used with Bind and Dispatch like the other code tables.
 * Values 0 to 13 run in order and StartGame sits apart at 20, so a new code must avoid all of
 * these.
 */
using UnityEngine;

/// <summary>
/// The codes are plain int constants, so nothing stops two of them sharing a value; uniqueness
/// rests on the numbers written here.
/// </summary>
public class CharacterEvent
{
    /// <summary>
    /// 准备
    /// </summary>
    public const int Ready = 0;
    /// <summary>
    /// 开始游戏
    /// </summary>
    public const int StartGame = 20;

    /// <summary>
    /// 底池
    /// </summary>
    public const int BottomPour = 1;

    /// <summary>
    /// 发牌
    /// </summary>
    public const int Deal = 2;
    /// <summary>
    /// 几道
    /// </summary>
    public const int PlayAHand = 3;
    /// <summary>
    /// 退出
    /// </summary>
    public const int ExitGame = 4;
    /// <summary>
    /// 断开连接
    /// </summary>
    public const int DisConnect = 5;

    /// <summary>
    /// 身份
    /// </summary>
    public const int Identity = 6;

    /// <summary>
    /// 底池倒入成功
    /// </summary>
    public const int BottomPourSuccess = 7;


    /// <summary>
    /// 开始底池倒入
    /// </summary>
    public const int StartBottomPour = 8;

    /// <summary>
    /// 限制倒入
    /// </summary>
    public const int ConstraintPour = 9;
    /// <summary>
    /// 手牌类型
    /// </summary>
    public const int ConstraintHandCard = 10;

    /// <summary>
    /// 获取结算结果
    /// </summary>
    public const int GetCombatResult = 11;


    /// <summary>
    /// 关闭座位按钮事件
    /// </summary>
    public const int CloseSeatBtn = 12;
    /// <summary>
    /// 打开座位按钮事件
    /// </summary>
    public const int OpenSeatBtn = 13;
}
