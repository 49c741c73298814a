using UnityEngine;

/// <summary>
/// Key names for locally stored player data; NetManager reads LocalToken from PlayerPrefs. Changing
/// a value loses access to data stored under the old key.
/// </summary>
public class PlayerLoaclInfoConst {
	/// <summary>
    /// 本地令牌
    /// </summary>
    public const string LocalToken = "LocalToken";
    /// <summary>
    /// 本地性别
    /// </summary>
    public const string Gender = "Gender";
    /// <summary>
    /// 本地Id
    /// </summary>
    public const string Id = "LocalId";
    /// <summary>
    /// 注册地址
    /// </summary>
    public const string AddressRec = "AddressRec";
}
