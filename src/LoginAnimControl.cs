/*
 * Each public method sends a fixed clip name as an AUDIO_BUTTON event to the audio area, where
 * EffectAudio loads it from Audio/ in Resources and plays it.
 */
using UnityEngine;

public class LoginAnimControl : MonoBehaviour {

    public void TianAnimAuido() {
        MsgCenter.Instance.Dispatch(AreaCode.AUDIO, AudioEvent.AUDIO_BUTTON, "Shache");
    }

    public void XiaAnimAuido() {
        MsgCenter.Instance.Dispatch(AreaCode.AUDIO, AudioEvent.AUDIO_BUTTON, "Luoshui");
    }

    public void ZhangAnimAuido() {
        MsgCenter.Instance.Dispatch(AreaCode.AUDIO, AudioEvent.AUDIO_BUTTON, "Gaizhang");
    }
}
