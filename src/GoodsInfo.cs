/*
 * Keeps the player's current game money, cash and friend points, and raises a shared event when a
 * new set of values differs from the old one.
 */
using UnityEngine;

public class GoodsInfo
{
    public enum GoodsType
    {
        Won = -2,
        Dollar = -1,
        GameMoney = 0,
        Cash,
        FriendPoint,
        OutOfIndex
    }

    /// <summary>
    /// The length is 3, taken from OutOfIndex. Cells 0, 1 and 2 hold GameMoney, Cash and
    /// FriendPoint, while Won and Dollar have negative values and no cell.
    /// </summary>
    int[] goods = new int[(int)GoodsType.OutOfIndex];

    public GoodsInfo() { }

    public int GetCurrentGoods(GoodsType goodsType)
    {
        return goods[(int)goodsType];
    }

    /// <summary>
    /// The event fires only if at least one of the three values changed, and it receives the new
    /// values in the order game money, cash, friend points.
    /// </summary>
    public void SetCurrentGoods(int gameMoney, int cash, int friendPoint)
    {
        bool change = false;
        change = goods[(int)GoodsType.GameMoney] != gameMoney || goods[(int)GoodsType.Cash] != cash || goods[(int)GoodsType.FriendPoint] != friendPoint;

        goods[(int)GoodsType.GameMoney] = gameMoney;
        goods[(int)GoodsType.Cash] = cash;
        goods[(int)GoodsType.FriendPoint] = friendPoint;

        if (change && On_ChangeGoods != null)
            On_ChangeGoods(goods[(int)GoodsType.GameMoney], goods[(int)GoodsType.Cash], goods[(int)GoodsType.FriendPoint]);
    }

    public delegate void GoodsChange(int gameMoney, int cash, int trophyPoint);
    /// <summary>
    /// Static, so every GoodsInfo instance raises the event to the same subscribers.
    /// </summary>
    public static event GoodsChange On_ChangeGoods;
}
