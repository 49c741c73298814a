using UnityEngine;
/// <summary>
/// 资源加载管理器
/// </summary>
public class WWWManager : ManagerBase {

    /// <summary>
    /// 单例
    /// </summary>
    public static WWWManager Instance;

    /// <summary>
    /// Only sets the singleton, which MsgCenter.Dispatch uses for area code 4.
    /// </summary>
    private void Awake()
    {
        Instance = this;
    }
}
