/*
 * Holds a user record as pass-through properties over private fields, with no validation or
 * conversion. The lower-case, underscore-backed members, such as id, token and game_neili, keep
 * their strings exactly as assigned. The PascalCase members hold match statistics and two flags.
 * GameModel creates one instance and reads id from it for its own Id. Every string starts null and
 * both flags start false.
 */
using UnityEngine;

/// <summary>
/// The System.Serializable attribute marks the whole type as serializable. Callers set and read the
/// property names below, not the underscore field names.
/// </summary>
[System.Serializable]
public class UserDto {

    /// <summary>
    /// Backs the id property, which GameModel.Id returns, so it stays null until a caller assigns
    /// id.
    /// </summary>
    private string _id;
    /// <summary>
    /// uuid
    /// </summary>
    private string _uuid;
    /// <summary>
    /// username
    /// </summary>
    private string _username;
    /// <summary>
    /// password
    /// </summary>
    private string _password;
    /// <summary>
    /// nickname
    /// </summary>
    private string _nickname;
    /// <summary>
    /// email
    /// </summary>
    private string _email;
    /// <summary>
    /// mobile
    /// </summary>
    private string _mobile;
    /// <summary>
    /// regdate
    /// </summary>
    private string _regdate;
    /// <summary>
    /// regip
    /// </summary>
    private string _regip;
    /// <summary>
    /// salt
    /// </summary>
    private string _salt;
    /// <summary>
    /// 用户状态
    /// </summary>
    private string _status;
    /// <summary>
    /// 最后登录时间
    /// </summary>
    private string _last_login;
    /// <summary>
    /// 微信openid
    /// </summary>
    private string _wechat;
    /// <summary>
    /// qq_openid
    /// </summary>
    private string _qq_openid;
    /// <summary>
    /// sina_openid
    /// </summary>
    private string _sina_openid;
    /// <summary>
    /// score
    /// </summary>
    private string _score;
    /// <summary>
    /// game_neili
    /// </summary>
    private string _game_neili;
    /// <summary>
    /// game_zhilizhi
    /// </summary>
    private string _game_zhilizhi;
    /// <summary>
    /// realname
    /// </summary>
    private string _realname;
    /// <summary>
    /// id_card
    /// </summary>
    private string _id_card;
    /// <summary>
    /// 最后一次增加silizhi日期
    /// </summary>
    private string _last_add_zhili_date;
    /// <summary>
    /// game_kuangji_silizhi
    /// </summary>
    private string _game_kuangji_zhilizhi;
    /// <summary>
    /// game_qb
    /// </summary>
    private string _game_qb;
    /// <summary>
    /// remember_identity
    /// </summary>
    private string _remember_identity;
    /// <summary>
    /// remember_token
    /// </summary>
    private string _remember_token;
    /// <summary>
    /// remember_timeout
    /// </summary>
    private string _remember_timeout;
    /// <summary>
    /// token
    /// </summary>
    private string _token;
    /// <summary>
    /// mem_id
    /// </summary>
    private string _mem_id;


    /// <summary>
    /// 性别
    /// </summary>
    private string sex;
   
    /// <summary>
    /// 赢的局数
    /// </summary>
    private string win;
   
	/// <summary>
	/// 和的局数
	/// </summary>
	private string draw;
    /// <summary>
    /// 输的局数
    /// </summary>
    private string lose;
    /// <summary>
    /// 总局数
    /// </summary>
    private string gameCount;

    /// <summary>
    /// 是否托管
    /// </summary>
    private bool isHand;
    /// <summary>
    /// 是否放弃托管
    /// </summary>
    private bool isPour;

    /// <summary>
    /// GameModel calls this empty constructor, so a fresh record has every string null and IsHand
    /// and IsPour false.
    /// </summary>
    public UserDto() {

    }

    /// <summary>
    /// Returns _id unchanged; an empty string is stored and returned as empty, not turned into
    /// null.
    /// </summary>
    public string id {
		get {
			return _id;
		}
		set {
			_id = value;
		}
	}
    public string uuid {
		get {
			return _uuid;
		}
		set {
			_uuid = value;
		}
	}
    public string username {
		get {
			return _username;
		}
		set {
			_username = value;
		}
	}
    /// <summary>
    /// The password property keeps whatever string is assigned, with no hashing or trimming in this
    /// type. The salt is held in its own separate field.
    /// </summary>
    public string password {
		get {
			return _password;
		}
		set {
			_password = value;
		}
	}
    public string nickname {
		get {
			return _nickname;
		}
		set {
			_nickname = value;
		}
	}
    public string email {
		get {
			return _email;
		}
		set {
			_email = value;
		}
	}
    public string mobile {
		get {
			return _mobile;
		}
		set {
			_mobile = value;
		}
	}
    public string regdate {
		get {
			return _regdate;
		}
		set {
			_regdate = value;
		}
	}
    public string regip {
		get {
			return _regip;
		}
		set {
			_regip = value;
		}
	}
    public string salt {
		get {
			return _salt;
		}
		set {
			_salt = value;
		}
	}
    /// <summary>
    /// Status is a string, so comparisons must be made on text, not on a number.
    /// </summary>
    public string status {
		get {
			return _status;
		}
		set {
			_status = value;
		}
	}
    public string last_login {
		get {
			return _last_login;
		}
		set {
			_last_login = value;
		}
	}
    public string wechat {
		get {
			return _wechat;
		}
		set {
			_wechat = value;
		}
	}
    public string qq_openid {
		get {
			return _qq_openid;
		}
		set {
			_qq_openid = value;
		}
	}
    public string sina_openid {
		get {
			return _sina_openid;
		}
		set {
			_sina_openid = value;
		}
	}
    /// <summary>
    /// The score, game_neili, game_zhilizhi and game_qb values are strings even when they carry
    /// numbers. Parse them before adding, since "10" + "5" gives "105".
    /// </summary>
    public string score {
		get {
			return _score;
		}
		set {
			_score = value;
		}
	}
    public string game_neili {
		get {
			return _game_neili;
		}
		set {
			_game_neili = value;
		}
	}
    public string game_zhilizhi {
		get {
			return _game_zhilizhi;
		}
		set {
			_game_zhilizhi = value;
		}
	}
    public string realname {
		get {
			return _realname;
		}
		set {
			_realname = value;
		}
	}
    public string id_card {
		get {
			return _id_card;
		}
		set {
			_id_card = value;
		}
	}
    /// <summary>
    /// The date is stored as a string, not a DateTime, so this type enforces no date format.
    /// </summary>
    public string last_add_zhili_date {
		get {
			return _last_add_zhili_date;
		}
		set {
			_last_add_zhili_date = value;
		}
	}
    public string game_kuangji_zhilizhi {
		get {
			return _game_kuangji_zhilizhi;
		}
		set {
			_game_kuangji_zhilizhi = value;
		}
	}
    public string game_qb {
		get {
			return _game_qb;
		}
		set {
			_game_qb = value;
		}
	}
    public string remember_identity {
		get {
			return _remember_identity;
		}
		set {
			_remember_identity = value;
		}
	}
    public string remember_token {
		get {
			return _remember_token;
		}
		set {
			_remember_token = value;
		}
	}
    public string remember_timeout {
		get {
			return _remember_timeout;
		}
		set {
			_remember_timeout = value;
		}
	}
    /// <summary>
    /// The token is independent of remember_token; setting one leaves the other unchanged.
    /// </summary>
    public string token {
		get {
			return _token;
		}
		set {
			_token = value;
		}
	}
    public string mem_id {
		get {
			return _mem_id;
		}
		set {
			_mem_id = value;
		}
	}

    /// <summary>
    /// Sex and the members after it pair a lower-case field with a PascalCase property, unlike the
    /// underscore pairs above.
    /// </summary>
    public string Sex {
        get {
            return sex;
        }

        set {
            sex = value;
        }
    }
    /// <summary>
    /// 赢
    /// </summary>
    public string Win {
        get {
            return win;
        }

        set {
            win = value;
        }
    }
    /// <summary>
    /// 和
    /// </summary>
    public string Draw {
        get {
            return draw;
        }

        set {
            draw = value;
        }
    }
    /// <summary>
    /// 输
    /// </summary>
    public string Lose {
        get {
            return lose;
        }

        set {
            lose = value;
        }
    }
    /// <summary>
    /// 总局数
    /// </summary>
    public string GameCount {
        // GameCount is stored on its own and never computed. Setting Win to "3", Draw to "1" and
        // Lose to "2" leaves GameCount at whatever was last assigned, which is null on a new
        // instance.
        get {
            return gameCount;
        }

        set {
            gameCount = value;
        }
    }
    /// <summary>
    /// 是否托管
    /// </summary>
    public bool IsHand {
        // IsHand and IsPour are separate booleans; setting one never changes the other, so both
        // can be true at once.
        get {
            return isHand;
        }

        set {
            isHand = value;
        }
    }
    /// <summary>
    /// 是否放弃托管
    /// </summary>
    public bool IsPour {
        get {
            return isPour;
        }

        set {
            isPour = value;
        }
    }
}
