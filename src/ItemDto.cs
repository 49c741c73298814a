using UnityEngine;

/// <summary>
/// Serializable, so Unity can store and show the public fields in the inspector.
/// </summary>
[System.Serializable]
public class ItemDto {
   

    
    public int ItemID;
    /// <summary>
    /// 物品名称
    /// </summary>
    public string Name;

    /// <summary>
    /// 物品价格
    /// </summary>
    public string Price;
    /// <summary>
    /// 物品数量
    /// </summary>
    public int Count;

    public string Url;
    /// <summary>
    /// 物品好评率
    /// </summary>
    public string Haoping;

    /// <summary>
    /// Lets serializers create an empty instance, with strings null and numbers zero.
    /// </summary>
    public ItemDto() {

    }

    /// <summary>
    /// ItemDto构造函数
    /// </summary>
    /// <param name="id">物品编号</param>
    /// <param name="name">物品名称</param>
    /// <param name="price">物品价格</param>
    /// <param name="count">物品数量</param>
    /// <param name="haoping">物品好评率</param>
    public ItemDto(int id,string name,string price,int count,string url,string haoping) {
        this.ItemID = id;
        this.Name = name;
        this.Price = price;
        this.Count = count;
        this.Url = url;
        this.Haoping = haoping;
    }
}
