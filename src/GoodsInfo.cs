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

    int[] goods = new int[(int)GoodsType.OutOfIndex];

    public GoodsInfo() { }

    public int GetCurrentGoods(GoodsType goodsType)
    {
        return goods[(int)goodsType];
    }

    public void SetCurrentGoods(int gameMoney, int cash, int friendPoint)
    {
        bool change = false;
        change = goods[0] != gameMoney || goods[1] != cash || goods[2] != friendPoint;

        goods[0] = gameMoney;
        goods[1] = cash;
        goods[2] = friendPoint;

        if (change && On_ChangeGoods != null)
            On_ChangeGoods(goods[0], goods[1], goods[2]);
    }

    public delegate void GoodsChange(int gameMoney, int cash, int trophyPoint);
    public static event GoodsChange On_ChangeGoods;
}
