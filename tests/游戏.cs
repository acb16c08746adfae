using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as the start runs it: the scene of example/ in the player loop, frame by frame, on a
/// PlayerPrefs file of its own.
/// </summary>
public class 游戏 : IDisposable
{
    readonly string 存档 = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
    public PlayerLoop loop;

    public 游戏()
    {
        启动();
    }

    void 启动(string 命令 = null)
    {
        Data.data = null;
        GameManager.gm = null;
        AudioManager.am = null;
        广告Controller.广告 = null;
        广告Manager.单例 = null;
        SocketManager.单例 = null;
        PlayerPrefs.path = 存档;
        loop = new PlayerLoop(Scene.Build());
        if (命令 != null)
        {
            loop.Command(命令);
        }
        loop.Frame();
    }

    /// <summary>Quits, which saves the game, and launches it again, with 命令 already waiting in the input.</summary>
    public void 重启(string 命令 = null)
    {
        loop.Quit();
        启动(命令);
    }

    /// <summary>Saves the game as 改 changes it, launches it again and continues as 小明.</summary>
    public void 改存档(Action<Data> 改)
    {
        Data.data.list基础信息[0].Name = "小明";
        改(Data.data);
        重启();
        做("click 开始Panel/开始修仙");
    }

    public void 开始()
    {
        做("type 开始Panel/名字 小明");
        做("click 开始Panel/开始修仙");
    }

    public void 做(string 命令)
    {
        loop.Command(命令);
        loop.Frame();
    }

    public void 等(float 秒)
    {
        for (int i = 0; i < 秒 * 50; i++)
        {
            loop.Frame();
        }
    }

    /// <summary>Runs frames until 条件 holds, for up to five seconds of real time.</summary>
    public void 等到(Func<bool> 条件)
    {
        Stopwatch 计时 = Stopwatch.StartNew();
        while (!条件() && 计时.ElapsedMilliseconds < 5000)
        {
            loop.Frame();
            Thread.Sleep(1);
        }
    }

    public GameObject 找(string path)
    {
        return loop.Find(path);
    }

    public string 文字(string path)
    {
        return 找(path).GetComponent<Text>().text;
    }

    public int 数(string path)
    {
        return int.Parse(文字(path));
    }

    public bool 看得见(string path)
    {
        GameObject go = 找(path);
        return go != null && go.activeInHierarchy;
    }

    /// <summary>The objects named 名字 under path, as the player sees them.</summary>
    public List<GameObject> 子(string path, string 名字)
    {
        List<GameObject> 找到 = new List<GameObject>();
        for (GameObject go = 找(path + "/" + 名字); go != null; go = 找(path + "/" + 名字 + "#" + (找到.Count + 1)))
        {
            找到.Add(go);
        }
        return 找到;
    }

    public void Dispose()
    {
        File.Delete(存档);
    }
}
