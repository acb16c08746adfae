using UnityEngine;

/// <summary>
/// Holds a string, an int 分数 and a bool flag, each behind a pass-through property. Nothing here
/// compares or orders scores. The empty constructor leaves 名字 null, 分数 0 and 是否有过记录 false.
/// </summary>
public class Data排行榜
{
    private string 名字m;
    private int 分数m;
    private bool 是否有过记录m;

    public Data排行榜()
    {

    }

    public Data排行榜(string 名字, int 分数, bool 是否有过记录)
    {
        this.名字m = 名字;
        this.分数m = 分数;
        this.是否有过记录m = 是否有过记录;
    }

    public string 名字
    {
        get
        {
            return 名字m;
        }

        set
        {
            名字m = value;
        }
    }

    public int 分数
    {
        get
        {
            return 分数m;
        }

        set
        {
            分数m = value;
        }
    }

    public bool 是否有过记录
    {
        get
        {
            return 是否有过记录m;
        }

        set
        {
            是否有过记录m = value;
        }
    }
}
