/*
 * Manager component whose static Instance is null until Awake runs.
 */
using UnityEngine;
/// <summary>
/// 音频管理类
/// </summary>
public class AudioManager : ManagerBase
{
    public static AudioManager Instance=null;
	private void Awake()
    {
        Instance = this;
    }
}
