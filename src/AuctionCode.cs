/*
 * Holds one auction item's data: identifiers, name, current price and bid increment, start and end
 * times, image and goods links, and several flag strings. Almost everything is kept as a string,
 * so callers parse prices or times themselves; only RemaningTime is a TimeSpan and FixedTime a
 * long. Properties pass values through with no checks or conversion, and no member derives one
 * field from another.
 */
using UnityEngine;
using System;

public class AuctionCode {

    private int _id;
    private string _name;
    private string _auctionSuccessUserName;
    private string _price;
    private string _startTime;
    private string _endTime;
    /// <summary>
    /// TimeSpan is a struct, so this is TimeSpan.Zero rather than null until it is set.
    /// </summary>
    private TimeSpan _remaningTime;
    private string _image;
    private string _bid_price_increase;
    private string _jieshao;
    /// <summary>
    /// Unlike the other fields this is a long and starts at 0; it is exposed through FixedTime.
    /// </summary>
    long fixedTime;
    private string _goodsUrl;
    private string _goodsId;
    private string _is_shiping;
    string is_Start;
    public int Id {
        get {
            return _id;
        }
        set {
            _id = value;
        }
    }

    public string StartTime {
        get {
            return _startTime;
        }

        set {
            _startTime = value;
        }
    }

    public string EndTime {
        get {
            return _endTime;
        }

        set {
            _endTime = value;
        }
    }

    public string Image {
        get {
            return _image;
        }

        set {
            _image = value;
        }
    }

    public string Bid_price_increase {
        get {
            return _bid_price_increase;
        }

        set {
            _bid_price_increase = value;
        }
    }

    /// <summary>
    /// 当前价格
    /// </summary>
    public string Price {
        get {
            return _price;
        }

        set {
            _price = value;
        }
    }

    public string Name {
        get {
            return _name;
        }

        set {
            _name = value;
        }
    }

    public string Jieshao {
        get {
            return _jieshao;
        }

        set {
            _jieshao = value;
        }
    }

    public string GoodsUrl {
        get {
            return _goodsUrl;
        }

        set {
            _goodsUrl = value;
        }
    }

    public string GoodsId {
        get {
            return _goodsId;
        }

        set {
            _goodsId = value;
        }
    }

    /// <summary>
    /// Set independently of StartTime and EndTime; nothing here recomputes it from them.
    /// </summary>
    public TimeSpan RemaningTime {
        get {
            return _remaningTime;
        }

        set {
            _remaningTime = value;
        }
    }

    public long FixedTime {
        get {
            return fixedTime;
        }

        set {
            fixedTime = value;
        }
    }

    public string Is_shiping {
        get {
            return _is_shiping;
        }

        set {
            _is_shiping = value;
        }
    }

    public string Is_Start {
        get {
            return is_Start;
        }

        set {
            is_Start = value;
        }
    }

    public string AuctionSuccessUserName {
        get {
            return _auctionSuccessUserName;
        }

        set {
            _auctionSuccessUserName = value;
        }
    }
}
