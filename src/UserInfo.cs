/*
 * Holds a player's profile and balance figures as plain get/set properties over private fields,
 * with no checks or links between members. Amounts are split between strings, such as MakiValue
 * and ZhenqiValue, and floats, such as Zhenqi and Gameneili. Id, Uuid and IsSync are ints. Unlike
 * UserDto, the type carries no serializable attribute.
 */
using UnityEngine;

public class UserInfo {
    /// <summary>
    /// 个人钱币
    /// </summary>
    private string makiValue;
    /// <summary>
    /// 区钱币
    /// </summary>
    private string qubiValue;
    /// <summary>
    /// 个人真气值
    /// </summary>
    private string zhenqiValue;

    /// <summary>
    /// 个人Id
    /// </summary>
    private int id;

    /// <summary>
    /// 个人唯一Id
    /// </summary>
    private int uuid;

    /// <summary>
    /// 性别
    /// </summary>
    private string gender;

    /// <summary>
    /// 手机号
    /// </summary>
    private string mobile;
    /// <summary>
    /// 用户名
    /// </summary>
    private string _name;

    /// <summary>
    /// 头像
    /// </summary>
    private string image;

    /// <summary>
    /// 门派
    /// </summary>
    private string menpai;
    /// <summary>
    /// 等级
    /// </summary>
    private string levelStr;
    /// <summary>
    /// 等级图标
    /// </summary>
    private string levelTextureUrl;
    /// <summary>
    /// 门派Id
    /// </summary>
    private string menpai_Id;
    /// <summary>
    /// 武尔斯
    /// </summary>
    private string wes;
    /// <summary>
    /// 码尔斯
    /// </summary>
    private string mwes;
    /// <summary>
    /// 心法增益
    /// </summary>
    private string gainNeiliValue;

    /// <summary>
    /// 拍卖库存
    /// </summary>
    private string auctionGoodsCount;

    /// <summary>
    /// 当前等级
    /// </summary>
    private string level;

    /// <summary>
    /// 是否已签到
    /// </summary>
    private int isSync;

    /// <summary>
    /// 手续费
    /// </summary>
    private float handlingFee;

    /// <summary>
    /// 每日内力
    /// </summary>
    private float dailyNeili;

    /// <summary>
    /// 锁真气
    /// </summary>
    private float suozhenqi;

    /// <summary>
    /// 真气
    /// </summary>
    private float zhenqi;

    /// <summary>
    /// 奖真气
    /// </summary>
    private float jiangzhenqi;

    /// <summary>
    /// 锁内力
    /// </summary>
    private float suogameneili;

    /// <summary>
    /// 内力
    /// </summary>
    private float gameneili;

    /// <summary>
    /// 消费内力
    /// </summary>
    private float xiaofeigameneili;

    /// <summary>
    /// 游戏内力
    /// </summary>
    private float youxigameneili;

    /// <summary>
    /// 节点账户
    /// </summary>
    private string jiedianName;

    /// <summary>
    /// QubiValue and MakiValue are strings, so arithmetic on them needs parsing first.
    /// </summary>
    public string QubiValue {
		get {
			return qubiValue;
		}
		set {
			qubiValue = value;
		}
	}


	public string MakiValue {
		get {
			return makiValue;
		}
		set {
			makiValue = value;
		}
	}

	/// <summary>
	/// ZhenqiValue, a string, and Zhenqi, a float, are separate fields; writing 12.5f to Zhenqi
	/// leaves ZhenqiValue unchanged.
	/// </summary>
	public string ZhenqiValue {
		get {
			return zhenqiValue;
		}
		set {
			zhenqiValue = value;
		}
	}

	/// <summary>
	/// Id and Uuid are ints that default to 0, whereas UserDto keeps id and uuid as strings.
	/// </summary>
	public int Id {
		get {
			return id;
		}
		set {
			id = value;
		}
	}

	public int Uuid {
		get {
			return uuid;
		}
		set {
			uuid = value;
		}
	}

	public string Gender {
		get {
			return gender;
		}
		set {
			gender = value;
		}
	}

	public string Mobile {
		get {
			return mobile;
		}
		set {
			mobile = value;
		}
	}

	/// <summary>
	/// Name reads and writes _name, the only underscore-prefixed field in this type.
	/// </summary>
	public string Name {
		get {
			return _name;
		}
		set {
			_name = value;
		}
	}

	public string Image {
		get {
			return image;
		}
		set {
			image = value;
		}
	}

	public string Menpai {
		get {
			return this.menpai;
		}
		set {
			this.menpai = value;
		}
	}

	/// <summary>
	/// LevelStr and Level are separate strings that are never derived from each other, and
	/// LevelTextureUrl is not updated when either changes.
	/// </summary>
	public string LevelStr {
		get {
			return levelStr;
		}
		set {
			levelStr = value;
		}
	}

    public string LevelTextureUrl {
		get {
			return levelTextureUrl;
		}
		set {
			levelTextureUrl = value;
		}
	}

    /// <summary>
    /// AuctionGoodsCount is a string even though it holds a count.
    /// </summary>
    public string AuctionGoodsCount {
		get {
			return auctionGoodsCount;
		}
		set {
			auctionGoodsCount = value;
		}
	}

    public string Menpai_Id {
		get {
			return menpai_Id;
		}
		set {
			menpai_Id = value;
		}
	}

	public string GainNeiliValue {
		get {
			return gainNeiliValue;
		}
		set {
			gainNeiliValue = value;
		}
	}

	public string Level {
		get {
			return level;
		}
		set {
			level = value;
		}
	}

	/// <summary>
	/// IsSync is an int, not a bool, and defaults to 0; any int is accepted, not just 0 and 1.
	/// </summary>
	public int IsSync {
		get {
			return isSync;
		}
		set {
			isSync = value;
		}
	}

	/// <summary>
	/// HandlingFee has no range check, so a negative value is stored as given.
	/// </summary>
	public float HandlingFee {
		get {
			return handlingFee;
		}
		set {
			handlingFee = value;
		}
	}



	public float Suozhenqi {
		get {
			return suozhenqi;
		}
		set {
			suozhenqi = value;
		}
	}

	public float Zhenqi {
		get {
			return zhenqi;
		}
		set {
			zhenqi = value;
		}
	}

	public float Jiangzhenqi {
		get {
			return jiangzhenqi;
		}
		set {
			jiangzhenqi = value;
		}
	}

	/// <summary>
	/// Suogameneili, Gameneili, Xiaofeigameneili and Youxigameneili are independent floats;
	/// Gameneili is not a sum of the others, so each must be updated on its own.
	/// </summary>
	public float Suogameneili {
		get {
			return suogameneili;
		}
		set {
			suogameneili = value;
		}
	}

	/// <summary>
	/// A float keeps about 7 significant digits, so assigning 16777217 here stores 16777216.
	/// </summary>
	public float Gameneili {
		get {
			return gameneili;
		}
		set {
			gameneili = value;
		}
	}

	public float Xiaofeigameneili {
		get {
			return xiaofeigameneili;
		}
		set {
			xiaofeigameneili = value;
		}
	}

	public float Youxigameneili {
		get {
			return youxigameneili;
		}
		set {
			youxigameneili = value;
		}
	}

	/// <summary>
	/// DailyNeili is separate from the other neili floats and also defaults to 0.
	/// </summary>
	public float DailyNeili {
		get {
			return dailyNeili;
		}
		set {
			dailyNeili = value;
		}
	}

	/// <summary>
	/// Wes and Mwes are independent strings, and no relation between them is enforced.
	/// </summary>
	public string Wes {
		get {
			return wes;
		}
		set {
			wes = value;
		}
	}

	public string Mwes {
		get {
			return mwes;
		}
		set {
			mwes = value;
		}
	}

	/// <summary>
	/// Like the other strings in this type, JiedianName is null until assigned.
	/// </summary>
	public string JiedianName {
		get {
			return jiedianName;
		}
		set {
			jiedianName = value;
		}
	}
}
