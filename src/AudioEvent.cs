/*
 * Event codes that audio components pass to Bind and receive in Execute; BGAudio and EffectAudio
 * switch on these values.
 */
using UnityEngine;

public class AudioEvent {

    /// <summary>
    /// 按钮音效
    /// </summary>
    public const int AUDIO_BUTTON = 0;

    /// <summary>
    /// 设置背景音量
    /// </summary>
    public const int SET_BG_VOLUME = 1;

    /// <summary>
    /// 背景音乐停止
    /// </summary>
    public const int STOP_BG_VOLUME = 2;

    /// <summary>
    /// 背景音乐播放
    /// </summary>
    public const int PLAY_BG_VOLUME = 3;

    /// <summary>
    /// 背景音乐切换
    /// </summary>
    public const int CHANGE_BG_VOLUME = 4;

    /// <summary>
    /// 特效音效
    /// </summary>
    public const int AUDIO_EFFECT = 5;
    /// <summary>
    /// Deal to Bottom take 6 to 9; EffectAudio, value 10, is bound by the EffectAudio component
    /// alongside AUDIO_BUTTON.
    /// </summary>
    public const int Deal = 6;
    public const int Win = 7;
    public const int Lose = 8;
    public const int Bottom = 9;
    public const int EffectAudio = 10;
    /// <summary>
    /// 按钮音效, the same listener as AUDIO_BUTTON
    /// </summary>
    public const int Play_Fx = 0;

}
