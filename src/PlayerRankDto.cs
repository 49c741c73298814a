using UnityEngine;

/// <summary>
/// As a MonoBehaviour it must be added as a component, not constructed with new.
/// </summary>
public class PlayerRankDto : MonoBehaviour {

    /// <summary>
    /// 用户编码
    /// </summary>
    public string RankingID { get; set; }
    /// <summary>
    /// 用户名称
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// 用户钱币
    /// </summary>
    public string Maki { get; set; }
    /// <summary>
    /// 用户内力
    /// </summary>
    public string Neili { get; set; }
}
