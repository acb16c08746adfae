/*
 * Holds six int values in private fields, each exposed through a property that stores and returns
 * the value exactly as given. 战斗力 is stored like the rest: nothing here derives it from 攻击力, 防御力
 * or 最大生命值, so it changes only when a caller sets it.
 */
using UnityEngine;

public class Data属性
{
    private int 经验值m;    //经验值

    private int 等级m;     //等级

    private int 最大生命值m; //最大生命值

    private int 攻击力m;   //攻击力

    private int 防御力m;    //防御力

    private int  战斗力m;  //战斗力

    public Data属性()
    {

    }

    /// <summary>
    /// Arguments are assigned in declaration order, and all six share type int, so a call that
    /// swaps two of them still compiles.
    /// </summary>
    public Data属性(int 经验值, int 等级, int 最大生命值, int 攻击力, int 防御力, int 战斗力)
    {
        this.经验值m = 经验值;
        this.等级m = 等级;
        this.最大生命值m = 最大生命值;
        this.攻击力m = 攻击力;
        this.防御力m = 防御力;
        this.战斗力m = 战斗力;
    }

    public int 经验值
    {
        get
        {
            return 经验值m;
        }

        set
        {
            经验值m = value;
        }
    }

    public int 等级
    {
        get
        {
            return 等级m;
        }

        set
        {
            等级m = value;
        }
    }

    public int 最大生命值
    {
        get
        {
            return 最大生命值m;
        }

        set
        {
            最大生命值m = value;
        }
    }

    public int 攻击力
    {
        get
        {
            return 攻击力m;
        }

        set
        {
            攻击力m = value;
        }
    }

    public int 防御力
    {
        get
        {
            return 防御力m;
        }

        set
        {
            防御力m = value;
        }
    }

    public int 战斗力
    {
        get
        {
            return 战斗力m;
        }

        set
        {
            战斗力m = value;
        }
    }
}
