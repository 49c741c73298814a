using UnityEngine;
/// <summary>
/// 音频管理类
/// </summary>
public class AudioManager : ManagerBase
{
    public static AudioManager Instance=null;
	private void Awake()
    {
        // Instance is null until this Awake runs, and a later Awake overwrites it.
        Instance = this;
        // The music and the effects each play from their own AudioSource.
        GameObject bg = new GameObject("BGAudio");
        bg.AddComponent<AudioSource>();
        bg.AddComponent<BGAudio>();
        GameObject effect = new GameObject("EffectAudio");
        effect.AddComponent<AudioSource>();
        effect.AddComponent<EffectAudio>();
    }
}
