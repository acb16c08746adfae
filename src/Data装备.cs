/*
 * Stores three int values behind get/set properties with no limits. The constructor takes 级别, 品质
 * and 属性 in that order, and the empty constructor leaves all three at 0.
 */
using UnityEngine;

public class Data装备
{
    private int 级别m;
    private int 品质m;
    private int 属性m;

    public Data装备()
    {

    }

    public Data装备(int 级别, int 品质, int 属性)
    {
        this.级别m = 级别;
        this.品质m = 品质;
        this.属性m = 属性;
    }

    public int 级别
    {
        get
        {
            return 级别m;
        }

        set
        {
            级别m = value;
        }
    }

    public int 品质
    {
        get
        {
            return 品质m;
        }

        set
        {
            品质m = value;
        }
    }

    public int 属性
    {
        get
        {
            return 属性m;
        }

        set
        {
            属性m = value;
        }
    }
}
