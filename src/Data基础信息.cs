/*
 * Plain holder for a player record: a name, money and star counts and an int 当前关卡, each behind a
 * get/set property with no range checks. Other code changes Money and Star in place on index 0 of
 * Data.data.list基础信息.
 */
using UnityEngine;

public class Data基础信息
{
    string name;     //名字
    int money;      //金币
    int star;       //星星
    int 当前关卡m;

    /// <summary>
    /// Leaves name null and the three ints at 0, so readers of Name must handle null.
    /// </summary>
    public Data基础信息()
    {

    }

    public Data基础信息(string name, int money, int star, int 当前关卡)
    {
        this.name = name;
        this.money = money;
        this.star = star;
        this.当前关卡m = 当前关卡;
    }

    public string Name
    {
        get
        {
            return name;
        }

        set
        {
            name = value;
        }
    }

    public int Money
    {
        get
        {
            return money;
        }

        set
        {
            money = value;
        }
    }

    public int Star
    {
        get
        {
            return star;
        }

        set
        {
            star = value;
        }
    }

    public int 当前关卡
    {
        get
        {
            return 当前关卡m;
        }

        set
        {
            当前关卡m = value;
        }
    }
}
