/*
 * Keeps three int values behind plain properties with no range checks. The constructor takes 生命资质,
 * 攻击资质 and 防御资质 in that order, and the empty one leaves all three at 0.
 */
using UnityEngine;

public class Data资质
{
    private int 生命资质m;

    private int 攻击资质m;

    private int 防御资质m;

    public Data资质()
    {

    }

    public Data资质(int 生命资质, int 攻击资质, int 防御资质)
    {
        this.生命资质m = 生命资质;
        this.攻击资质m = 攻击资质;
        this.防御资质m = 防御资质;
    }

    public int 生命资质
    {
        get
        {
            return 生命资质m;
        }

        set
        {
            生命资质m = value;
        }
    }

    public int 攻击资质
    {
        get
        {
            return 攻击资质m;
        }

        set
        {
            攻击资质m = value;
        }
    }

    public int 防御资质
    {
        get
        {
            return 防御资质m;
        }

        set
        {
            防御资质m = value;
        }
    }
}
