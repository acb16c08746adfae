using UnityEngine;

/// <summary>
/// Mutable record of a name, three ints exposed as Hp, At and Df, and a Type string, each behind a
/// pass-through property with no validation or limits.
/// </summary>
public class Data怪物
{
    string name;
    int hp;
    int at;
    int df;
    string type;

    /// <summary>
    /// Both strings start null and the ints 0, so readers of Name or Type must handle null.
    /// </summary>
    public Data怪物()
    {

    }

    /// <summary>
    /// The order is name, hp, at, df, type; the three ints share a type, so a misordered call still
    /// compiles.
    /// </summary>
    public Data怪物(string name, int hp, int at, int df, string type)
    {
        this.name = name;
        this.hp = hp;
        this.at = at;
        this.df = df;
        this.type = type;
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

    public int Hp
    {
        get
        {
            return hp;
        }

        set
        {
            hp = value;
        }
    }

    public int At
    {
        get
        {
            return at;
        }

        set
        {
            at = value;
        }
    }

    public int Df
    {
        get
        {
            return df;
        }

        set
        {
            df = value;
        }
    }

    public string Type
    {
        get
        {
            return type;
        }

        set
        {
            type = value;
        }
    }
}
