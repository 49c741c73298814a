/*
 * Describes one auction item for display: image, text, name, current and per price, counts, and a
 * nested list of price rows. All scalar values are strings and pass through the properties without
 * parsing.
 */
using UnityEngine;
using System.Collections.Generic;

public class AuctionItemInfoCode {
    private string _image;
    private string _itemJieshao;
    private string _name;

    private string _currentPrice;
    private string _priceCount;
    private string _perPrice;
    private string _allAuctionCount;

    /// <summary>
    /// Each inner list is one row of strings whose layout is decided by whoever fills it; both
    /// levels are null until assigned.
    /// </summary>
    private List<List<string>> _priceList;
    public string Image {
        get {
            return _image;
        }

        set {
            _image = value;
        }
    }

    public string ItemJieshao {
        get {
            return _itemJieshao;
        }

        set {
            _itemJieshao = value;
        }
    }

    public string CurrentPrice {
        get {
            return _currentPrice;
        }

        set {
            _currentPrice = value;
        }
    }

    public string PriceCount {
        get {
            return _priceCount;
        }

        set {
            _priceCount = value;
        }
    }

    /// <summary>
    /// The getter returns the stored list itself, so changes a caller makes to it are seen by every
    /// holder of this object.
    /// </summary>
    public List<List<string>> PriceList {
        get {
            return _priceList;
        }

        set {
            _priceList = value;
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

    public string AllAuctionCount {
        get {
            return _allAuctionCount;
        }

        set {
            _allAuctionCount = value;
        }
    }

    public string PerPrice {
        get {
            return _perPrice;
        }

        set {
            _perPrice = value;
        }
    }
}
