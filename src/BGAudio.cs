/*
 * Controls the background music source: Start binds the four background codes and caches the
 * sibling AudioSource, and Execute routes each code to set the volume, play, pause or swap the
 * clip.
 */
using UnityEngine;

public class BGAudio : AudioBase {
    AudioSource audioSource;
    void Start() {
        Bind(AudioEvent.SET_BG_VOLUME, AudioEvent.PLAY_BG_VOLUME, AudioEvent.STOP_BG_VOLUME, AudioEvent.CHANGE_BG_VOLUME);
        audioSource = GetComponent<AudioSource>();
    }
    /// <summary>
    /// 执行事件
    /// </summary>
    /// <param name="eventCode">事件码</param>
    /// <param name="message">消息内容</param>
    public override void Execute(int eventCode, object message) {
        switch (eventCode) {
            case AudioEvent.SET_BG_VOLUME:
                // Unboxing cast: the message must be a boxed float, otherwise it throws
                // InvalidCastException.
                setVolume((float)message);
                break;

            case AudioEvent.PLAY_BG_VOLUME:
                playVolume();
                break;

            case AudioEvent.STOP_BG_VOLUME:
                stopPlay();
                break;

            case AudioEvent.CHANGE_BG_VOLUME:
                changeVolume(message.ToString());
                break;

            default:
                break;
        }
    }
    void setVolume(float value) {
        audioSource.volume = value;
    }

    void playVolume() {
        audioSource.Play();
    }
    /// <summary>
    /// Pause rather than Stop, so a later PLAY_BG_VOLUME resumes from the same position.
    /// </summary>
    void stopPlay() {
        audioSource.Pause();
    }

    /// <summary>
    /// Only replaces the clip loaded from Resources by the given path; it does not call Play.
    /// </summary>
    void changeVolume(string clipName) {
        audioSource.clip = Resources.Load<AudioClip>(clipName);
    }
}
