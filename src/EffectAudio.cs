/*
 * Plays one-shot effects: both the AUDIO_BUTTON and EffectAudio codes load a clip named by the
 * message from Audio/ in Resources into the single cached AudioSource and play it, so a new effect
 * replaces one still playing.
 */
using UnityEngine;

public class EffectAudio : AudioBase {

    AudioSource audioSource;
    public override void Execute(int eventCode, object message) {
        switch (eventCode) {
            case AudioEvent.AUDIO_BUTTON:
                playEffectAudio(message.ToString());
                break;
            case AudioEvent.EffectAudio:
                playEffectAudio(message.ToString());
                break;
            default:
                break;
        }
    }

    void Start() {
        Bind(AudioEvent.AUDIO_BUTTON, AudioEvent.EffectAudio);
        audioSource = GetComponent<AudioSource>();
    }

    void playEffectAudio(string assetName) {
        AudioClip au = Resources.Load<AudioClip>("Audio/" + assetName);
        audioSource.clip = au;
        audioSource.Play();
    }
}
