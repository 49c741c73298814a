/*
 * QiangGouInfoModel holds a list of QiangGouItemModel records. Each record carries counts, price,
 * progress, a numeric state and an order id for one entry.
 */
using System;
using System.Collections.Generic;

public class QiangGouInfoModel 
{
  // 进度条数组
	public List<QiangGouItemModel> ItemList;
	public QiangGouInfoModel () 
	{
	  // The list is created here, so it is never null after construction unless code replaces it.
	  this.ItemList = new List<QiangGouItemModel> ();
	}
}

public class QiangGouItemModel 
{
  public string UserName;//中奖人用户名--如果有
  public int Id;// 抢购活动流水
  public int Count;// 物品个数
  public string ItemSpriteUrl;// 商品Url
  public string ItemName;// 商品名
  public int ItemPrice;// 商品的价格
  public float Progress;// 进度条的值
  /// <summary>
  /// Starts empty rather than null, so it can be read before a winning number is set.
  /// </summary>
  public string WinningNum = string.Empty;// 中奖数字-如果存在
  public string ItemTime;// 商品产生的时间
  public string AllNums;// 商品总数（计）
  public int AlreadyCount;//已经卖掉的
  public int AllCount;//总数、
  public int ResidueCount;//剩余个数、
  public int Num;// 总票数（个）
  public int ItemState;// 商品状态： 1 抢购中， 2 已经售完 3，流标中-创建倒计时，4 ，结束进行中 5退回内力中 6.已经完成退回内力 7.已经完成(除去已经得到的商品部分)
  public int OrdersId;//订单ID 也就是应该领取的订单ID--- 也是条目领取点击后传的ID.
}
