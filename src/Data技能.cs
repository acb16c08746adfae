/*
 * Stores three skill levels as ints behind plain properties. 技能Panel and 魔王动画事件 read element 0 of
 * Data.data.list技能: the panel caps each level at 100, and 破血狂攻 is compared against a 1–100 roll.
 */
using UnityEngine;

public class Data技能
{
    private int 生命恢复m;

    private int 破血狂攻m;

    private int 嗜血连环m;

    public Data技能()
    {

    }

    public Data技能(int 生命恢复, int 破血狂攻, int 嗜血连环)
    {
        this.生命恢复m = 生命恢复;
        this.破血狂攻m = 破血狂攻;
        this.嗜血连环m = 嗜血连环;
    }

    public int 生命恢复
    {
        get
        {
            return 生命恢复m;
        }

        set
        {
            生命恢复m = value;
        }
    }

    public int 破血狂攻
    {
        get
        {
            return 破血狂攻m;
        }

        set
        {
            破血狂攻m = value;
        }
    }

    public int 嗜血连环
    {
        get
        {
            return 嗜血连环m;
        }

        set
        {
            嗜血连环m = value;
        }
    }
}
