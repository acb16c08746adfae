using UnityEngine;

/// <summary>
/// Record of two strings and a bool, each exposed through a get/set property that does no
/// validation.
/// </summary>
public class Data挑战
{
    private string 挑战者m;
    private string 称号m;
    private bool 是否过关m;

    /// <summary>
    /// A default instance has null strings and 是否过关 false.
    /// </summary>
    public Data挑战()
    {

    }

    public Data挑战(string 挑战者, string 称号, bool 是否过关)
    {
        this.挑战者m = 挑战者;
        this.称号m = 称号;
        this.是否过关m = 是否过关;
    }

    public string 挑战者
    {
        get
        {
            return 挑战者m;
        }

        set
        {
            挑战者m = value;
        }
    }

    public string 称号
    {
        get
        {
            return 称号m;
        }

        set
        {
            称号m = value;
        }
    }

    public bool 是否过关
    {
        get
        {
            return 是否过关m;
        }

        set
        {
            是否过关m = value;
        }
    }
}
