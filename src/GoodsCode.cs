/*
 * Holds one goods entry as strings: id, count, price, name, start count, image path, link and
 * description. The six-argument constructor sets values through the properties and leaves GoodsUrl
 * and Description null, while the empty constructor leaves every field null. Price and counts stay
 * strings, so any arithmetic needs parsing by the caller.
 */
using UnityEngine;

public class GoodsCode {
    private string id;
    private string num;
    private string price;
    private string name;
    private string startnum;
    private string imagePath;
    private string goodsUrl;
    private string description;


    public GoodsCode() {

    }

    /// <summary>
    /// Assigns through the properties rather than the fields; since the setters only store, the
    /// result is the same.
    /// </summary>
    public GoodsCode(string id, string num, string price, string name, string startnum, string imagePath) {
        Id = id;
        Num = num;
        Price = price;
        Name = name;
        Startnum = startnum;
        ImagePath = imagePath;
    }

    public string Price {
        get {
            return price;
        }

        set {
            price = value;
        }
    }

    public string Name {
        get {
            return name;
        }

        set {
            name = value;
        }
    }

    public string ImagePath {
        get {
            return imagePath;
        }

        set {
            imagePath = value;
        }
    }

    public string GoodsUrl {
        get {
            return goodsUrl;
        }

        set {
            goodsUrl = value;
        }
    }

    public string Id {
        get {
            return id;
        }

        set {
            id = value;
        }
    }

    public string Num {
        get {
            return num;
        }

        set {
            num = value;
        }
    }

    public string Startnum {
        get {
            return startnum;
        }

        set {
            startnum = value;
        }
    }

    public string Description {
        get {
            return description;
        }

        set {
            description = value;
        }
    }
}
