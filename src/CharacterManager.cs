/*
 * Manager component whose static Instance is null until Awake runs.
 */
using UnityEngine;

/// <summary>
/// 角色管理类
/// </summary>
public class CharacterManager : ManagerBase
{
    public static CharacterManager Instance=null;
	private void Awake()
    {
        Instance = this;
    }
}
