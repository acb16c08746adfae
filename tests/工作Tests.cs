/*
 * Each test builds a fresh 游戏 and drives it only through text commands (type, click, toggle,
 * slide, key) and frame steps, then reads the UI back as text, numbers, colors or sprite names. 等
 * runs fifty frames per second of game time, so 等(0.4f) is twenty frames; 等到 polls instead where
 * the timing of an outcome is loose. 改存档 saves and relaunches, so its values load like saved
 * progress, while writing to Data.data directly changes only the running session. A "#n" suffix
 * addresses the nth object sharing a name.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, played through the scene as a player would.</summary>
public class 工作Tests
{
    [Fact]
    public void 取名开始_下次继续修仙且名字锁定()
    {
        using 游戏 g = new 游戏();
        // With the name field empty the start button is hidden; typing a name reveals it.
        Assert.False(g.看得见("开始Panel/开始修仙"));
        g.做("type 开始Panel/名字 小明");
        Assert.True(g.看得见("开始Panel/开始修仙"));
        g.做("click 开始Panel/开始修仙");
        Assert.False(g.看得见("开始Panel"));
        // The boss label is the typed name followed by 大魔王.
        Assert.Equal("小明大魔王", g.文字("主界面/名字"));

        // After a relaunch the saved name is shown read-only and the button text changes to 继续修仙.
        g.重启();
        Assert.Equal("继续修仙", g.文字("开始Panel/开始修仙/Text"));
        Assert.False(g.找("开始Panel/名字").GetComponent<InputField>().interactable);
        Assert.Equal("小明", g.文字("开始Panel/名字/Text"));

        // The click is queued before the relaunch's first frame, so that frame already consumes
        // it.
        g.重启("click 开始Panel/开始修仙");
        Assert.False(g.看得见("开始Panel"));
    }

    [Fact]
    public void 开战_轮流攻击_伤害飘字上升一秒后消失_暂停()
    {
        using 游戏 g = new 游戏();
        g.开始();
        g.做("click 主界面/开战");
        Assert.False(g.看得见("主界面/开战"));
        // Twenty frames in, the player's first hit has landed: the 普通 monster's 30 health minus 3
        // damage leaves 27.
        g.等(0.4f);
        Assert.Equal("生命:27", g.文字("主界面/怪物/生命"));
        GameObject 飘字 = g.找("主界面/怪物/受伤/item伤害(Clone)");
        Assert.Equal("受伤-3", 飘字.GetComponent<Text>().text);
        // The label's starting height is kept so its rise can be checked later.
        float 高度 = 飘字.transform.position.y;

        // By one second the monster has hit back for the same 3, taking the boss from 30 to 27.
        g.等(0.6f);
        Assert.Equal("27", g.文字("主界面/魔王/生命"));
        Assert.Equal("受伤-3", g.文字("主界面/魔王/受伤/item伤害(Clone)#2"));
        Assert.True(飘字.transform.position.y > 高度);
        g.等(0.4f);
        // At 1.4 seconds the first damage label has been switched off.
        Assert.False(飘字.activeInHierarchy);

        // Pausing stops the fight, brings 开战 back and restores the boss to its full 30.
        g.做("click 主界面/暂停");
        Assert.True(g.看得见("主界面/开战"));
        Assert.Equal("30", g.文字("主界面/魔王/生命"));
    }

    [Fact]
    public void 难度_普通凶残精英()
    {
        using 游戏 g = new 游戏();
        g.开始();
        g.做("click 主界面/开战");
        // Picking a difficulty during a fight stops it, so 开战 shows again.
        g.做("click 主界面/凶残怪");
        Assert.True(g.看得见("主界面/开战"));
        // 凶残 is four times the 普通 figures: 30, 6 and 3 become 120, 24 and 12; 精英 below is eight
        // times, giving 240, 48 and 24.
        Assert.Equal(new[] { "凶残", "生命:120", "攻击:24", "防御:12" }, new[] { "类型", "生命", "攻击", "防御" }.Select(s => g.文字("主界面/怪物/" + s)));
        // The chosen difficulty's button text turns green and the others stay white.
        Assert.Equal(Color.green, g.找("主界面/凶残怪/Text").GetComponent<Text>().color);
        Assert.Equal(Color.white, g.找("主界面/普通怪/Text").GetComponent<Text>().color);
        g.做("click 主界面/精英怪");
        Assert.Equal(new[] { "精英", "生命:240", "攻击:48", "防御:24" }, new[] { "类型", "生命", "攻击", "防御" }.Select(s => g.文字("主界面/怪物/" + s)));
        g.做("click 主界面/普通怪");
        Assert.Equal(new[] { "普通", "生命:30", "攻击:6", "防御:3" }, new[] { "类型", "生命", "攻击", "防御" }.Select(s => g.文字("主界面/怪物/" + s)));
    }

    [Fact]
    public void 胜利_金币经验飘字_满一百经验升级换装()
    {
        using 游戏 g = new 游戏();
        // Attack 100 wins on the first hit, and 99 experience plus the one-point reward reaches
        // the hundred needed to level up.
        g.改存档(d => { d.list属性[0].攻击力 = 100; d.list属性[0].经验值 = 99; });
        g.做("click 主界面/开战");
        g.等(0.8f);
        Assert.Equal(1, g.数("主界面/金币"));
        Assert.Equal(new[] { "金币+1", "经验+1" }, g.子("主界面/魔王/奖励", "item奖励(Clone)").Select(o => o.GetComponent<Text>().text));
        Assert.Equal(2, g.数("主界面/等级"));
        Assert.Equal(1, g.数("主界面/经验"));
        // Reaching level 2 swaps the body and horn sprites.
        Assert.Equal("body2", g.找("主界面/魔王/身体").GetComponent<Image>().sprite.name);
        Assert.Equal("角2", g.找("主界面/魔王/角").GetComponent<Image>().sprite.name);
        Assert.Equal(new[] { 40, 204, 4 }, new[] { "最大生命", "攻击", "防御" }.Select(s => g.数("主界面/魔王/" + s)));
        // 战斗力 is the sum of the three shown stats.
        Assert.Equal(40 + 204 + 4, g.数("主界面/战斗力"));
    }

    [Fact]
    public void 失败_三十级以上扣金币星星_停战_怪物恢复普通()
    {
        using 游戏 g = new 游戏();
        // Level 31 is above the thirty-level threshold where a defeat costs one coin and one star;
        // the 精英 monster makes the loss certain.
        g.改存档(d => { d.list属性[0].等级 = 31; d.list基础信息[0].Money = 5; d.list基础信息[0].Star = 5; });
        g.做("click 主界面/精英怪");
        g.做("click 主界面/开战");
        // The fight stops on defeat; the extra 0.3 seconds lets the penalty labels appear.
        g.等到(() => g.看得见("主界面/开战"));
        g.等(0.3f);
        Assert.Equal(4, g.数("主界面/金币"));
        Assert.Equal(4, g.数("主界面/星星"));
        Assert.Equal(new[] { "金币-1", "星星-1" }, g.子("主界面/魔王/奖励", "item奖励(Clone)").Select(o => o.GetComponent<Text>().text));
        // After a loss the monster falls back to 普通, scaled by level 31: 30×31=930, 6×31=186,
        // 3×31=93.
        Assert.Equal(new[] { "普通", "生命:930", "攻击:186", "防御:93" }, new[] { "类型", "生命", "攻击", "防御" }.Select(s => g.文字("主界面/怪物/" + s)));
        Assert.Equal(Color.green, g.找("主界面/普通怪/Text").GetComponent<Text>().color);
        // Losing also heals the boss back to full.
        Assert.Equal(g.文字("主界面/魔王/最大生命"), g.文字("主界面/魔王/生命"));
    }

    [Fact]
    public void 挑战_只开当前关_胜利进入下一关并显示称号()
    {
        using 游戏 g = new 游戏();
        // Attack and defense of 1000 make the challenge fight a certain win.
        g.改存档(d => { d.list属性[0].攻击力 = 1000; d.list属性[0].防御力 = 1000; });
        string 第一关 = "挑战Panel/列表/item挑战(Clone)#1/";
        string 第二关 = "挑战Panel/列表/item挑战(Clone)#2/";
        Assert.True(g.找(第一关 + "挑战Button").GetComponent<Button>().interactable);
        Assert.False(g.找(第二关 + "挑战Button").GetComponent<Button>().interactable);
        // The locked second stage hides its name behind a placeholder string.
        Assert.Equal("??????", g.文字(第二关 + "关卡/Text"));

        // 精英 is chosen first to show that starting a challenge replaces it with the BOSS monster.
        g.做("click 主界面/精英怪");
        g.做("click " + 第一关 + "挑战Button");
        Assert.Equal("BOSS", g.文字("主界面/怪物/类型"));
        Assert.Equal("生命:600", g.文字("主界面/怪物/生命"));
        g.做("click 主界面/开战");
        // One hit beats the 600-health boss: its button locks, its title shows and the second
        // stage opens.
        g.等(0.4f);
        Assert.False(g.找(第一关 + "挑战Button").GetComponent<Button>().interactable);
        Assert.Equal("降服呆狗瞪目", g.文字(第一关 + "称号/Text"));
        Assert.True(g.找(第二关 + "挑战Button").GetComponent<Button>().interactable);
        Assert.Equal("伏魔罗汉", g.文字(第二关 + "关卡/Text"));
        Assert.True(g.看得见("主界面/称号/称号1"));
        Assert.Equal("伏魔罗汉", g.文字("主界面/怪物/名字"));
        // After the win the fight goes on against the next stage's monster at 普通 difficulty.
        Assert.Equal("普通", g.文字("主界面/怪物/类型"));
        Assert.Equal(3, g.数("主界面/金币"));
        // The ongoing fight keeps winning, and the next win adds exactly one coin.
        g.等到(() => g.数("主界面/金币") > 3);
        Assert.Equal(4, g.数("主界面/金币"));
    }

    [Fact]
    public void 技能_金币星星升级_战斗力()
    {
        using 游戏 g = new 游戏();
        // One skill level costs 10 coins or 1 star.
        g.改存档(d => { d.list基础信息[0].Money = 100; d.list基础信息[0].Star = 10; });
        g.做("click 技能Panel/生命恢复/金币/升级");
        Assert.Equal(1, g.数("技能Panel/生命恢复/等级"));
        Assert.Equal(90, g.数("主界面/金币"));
        // 战斗力 starts at 39 (30 health + 6 attack + 3 defense); a level of 生命恢复 adds 60 and one of
        // 嗜血连环 adds 240.
        Assert.Equal(39 + 60, g.数("主界面/战斗力"));
        g.做("click 技能Panel/嗜血连环/星星/升级");
        Assert.Equal(1, g.数("技能Panel/嗜血连环/等级"));
        Assert.Equal(9, g.数("主界面/星星"));
        Assert.Equal(39 + 60 + 240, g.数("主界面/战斗力"));
    }

    [Fact]
    public void 装备_升级和重铸_改变属性和魔王()
    {
        using 游戏 g = new 游戏();
        g.改存档(d => { d.list基础信息[0].Money = 100; d.list基础信息[0].Star = 10; });
        // 升级 first opens a confirm dialog listing the price in coins and in stars.
        g.做("click 装备Panel/装备1/升级");
        Assert.True(g.看得见("装备Panel/确认"));
        Assert.Equal(new[] { "升级", "10", "1" }, new[] { "标题", "消耗金币", "消耗星星" }.Select(s => g.文字("装备Panel/确认/" + s)));
        g.做("click 装备Panel/确认/用金币");
        Assert.Equal(2, g.数("装备Panel/装备1/级别"));
        Assert.Equal(4, g.数("装备Panel/装备1/属性"));
        Assert.Equal(90, g.数("主界面/金币"));
        // Item 1 at level 2 gives 4 attack, raising attack from 6 to 8 and 战斗力 to 30+8+3.
        Assert.Equal(8, g.数("主界面/魔王/攻击"));
        Assert.Equal(30 + 8 + 3, g.数("主界面/战斗力"));

        g.做("click 装备Panel/装备3/重铸");
        Assert.Equal(new[] { "重铸", "1", "1" }, new[] { "标题", "消耗金币", "消耗星星" }.Select(s => g.文字("装备Panel/确认/" + s)));
        g.做("click 装备Panel/确认/用星星");
        Assert.Equal(9, g.数("主界面/星星"));
        // Reforging rolls a random quality, so the expected figures are derived from whatever
        // quality came out.
        int 品质 = Data.data.list装备[2].品质;
        Assert.Equal("品质" + 品质, g.找("装备Panel/装备3/品质").GetComponent<Image>().sprite.name);
        // Qualities 0 to 3 give item 3 a stat of 10, 30, 60 or 100, which is added to the boss's
        // 20 base health.
        int 属性 = new[] { 10, 30, 60, 100 }[品质];
        Assert.Equal(属性, g.数("装备Panel/装备3/属性"));
        Assert.Equal(10 + 属性 + 10, g.数("主界面/魔王/最大生命"));
    }

    [Fact]
    public void 资质_星星洗练_改变基础属性()
    {
        using 游戏 g = new 游戏();
        g.改存档(d => d.list基础信息[0].Star = 10);
        g.做("click 资质Panel/攻击/星星/洗练");
        Assert.Equal(9, g.数("主界面/星星"));
        // The reroll is random, so the expected attack is read from the rolled aptitude: grades 0
        // to 3 add 2, 6, 12 or 20 to a base of 4.
        int 资质 = Data.data.list资质[0].攻击资质;
        Assert.Equal("资质" + 资质, g.找("资质Panel/攻击/资质").GetComponent<Image>().sprite.name);
        Assert.Equal(new[] { 2, 6, 12, 20 }[资质] + 4, g.数("主界面/魔王/攻击"));
    }

    [Fact]
    public void 广告_开启保留_激励视频加二十星星每天十次_插屏加两星星()
    {
        using 游戏 g = new 游戏();
        g.开始();
        Assert.False(g.看得见("广告Panel/激励视频"));
        // Setting the saved day to 0 makes the relaunch behave as a new day.
        PlayerPrefs.SetInt("day", 0);
        g.重启();
        g.做("click 开始Panel/开始修仙");
        Assert.False(g.看得见("广告Panel/激励视频"));
        // Ads stay hidden until the player opts in, and the choice survives a relaunch.
        g.做("click 广告Panel/确认开启");
        g.重启();
        g.做("click 开始Panel/开始修仙");
        Assert.Equal("已经开启", g.文字("广告Panel/确认开启/Text"));
        Assert.True(g.看得见("广告Panel/插屏广告"));
        for (int i = 1; i <= 10; i++)
        {
            g.做("click 广告Panel/激励视频");
            g.做("click 广告Panel/激励视频弹窗/确认");
            // Each rewarded video grants 20 stars, so after i views the total is 20×i.
            Assert.Equal(20 * i, g.数("主界面/星星"));
        }
        // After ten views the button is hidden, and a relaunch on the same day keeps it hidden.
        Assert.False(g.看得见("广告Panel/激励视频"));
        g.重启();
        Assert.False(g.看得见("广告Panel/激励视频"));
        g.做("click 广告Panel/插屏广告");
        g.做("click 广告Panel/插屏广告弹窗/确认");
        // The interstitial adds 2 to the 200 stars.
        Assert.Equal(202, g.数("主界面/星星"));
    }

    [Fact]
    public void 排行榜_打开发送名字和战斗力_自己红色前三绿色_没有服务器时照常游戏()
    {
        using 游戏 g = new 游戏();
        g.开始();
        // Port 1 has no server, so the leaderboard fails to connect while the fight still starts.
        SocketManager.单例.port = 1;
        g.做("toggle 排行榜Panel/开关 on");
        g.做("click 主界面/开战");
        Assert.True(g.看得见("主界面/暂停"));
        Assert.False(g.看得见("排行榜Panel/列表/item排行榜(Clone)"));
        // Injected data of 51 players, ordered by falling score, must fill the list without any
        // server.
        SocketManager.单例.所有玩家数据 = "[" + string.Join(",", Enumerable.Range(1, 51).Select(i => "{\"名字\":\"" + i + "\",\"分数\":" + (100 - i) + ",\"是否有过记录\":true}")) + "]";
        g.等(0.1f);
        Assert.Equal("50", g.文字("排行榜Panel/列表/item排行榜(Clone)#50/名字"));

        // Port 0 lets the OS choose a free port, read back below.
        TcpListener 服务器 = new TcpListener(IPAddress.Loopback, 0);
        服务器.Start();
        // The serving thread is a background thread so it cannot keep the test process alive.
        new Thread(() => LeaderboardServer.Serve(服务器)) { IsBackground = true }.Start();
        int port = ((IPEndPoint)服务器.LocalEndpoint).Port;
        using (TcpClient 别人 = new TcpClient("127.0.0.1", port))
        {
            StreamWriter 写 = new StreamWriter(别人.GetStream()) { AutoFlush = true };
            StreamReader 读 = new StreamReader(别人.GetStream());
            // Four other players submit "name|score" lines, each reply read before the next; the
            // quote in the last name checks names survive the round trip.
            foreach (string 行 in new[] { "甲|500", "乙|400", "丙|300", "丁\"|10" })
            {
                写.WriteLine(行);
                读.ReadLine();
            }
        }
        SocketManager.单例.port = port;
        // Toggling off and on reconnects using the new port.
        g.做("toggle 排行榜Panel/开关 off");
        g.做("toggle 排行榜Panel/开关 on");
        string 行首 = "排行榜Panel/列表/item排行榜(Clone)#";
        g.等到(() => g.看得见(行首 + "5"));
        服务器.Stop();
        // The player's 39 ranks fourth, between 300 and 10.
        Assert.Equal(new[] { "甲", "乙", "丙", "小明", "丁\"" }, Enumerable.Range(1, 5).Select(i => g.文字(行首 + i + "/名字")));
        Assert.Equal(new[] { "500", "400", "300", "39", "10" }, Enumerable.Range(1, 5).Select(i => g.文字(行首 + i + "/分数")));
        Assert.Equal("4", g.文字(行首 + "4/名次"));
        // The top three names are green, the player's own red and the rest black.
        Assert.Equal(new[] { Color.green, Color.green, Color.green, Color.red, Color.black }, Enumerable.Range(1, 5).Select(i => g.找(行首 + i + "/名字").GetComponent<Text>().color));
        Assert.False(g.看得见(行首 + "6"));
    }

    [Fact]
    public void 音量_滑动条设置所有声音_下次启动保留()
    {
        using 游戏 g = new 游戏();
        string[] 声音 = { "背景音乐", "常规按键音", "升级", "打造", "哈哈", "噢噢" };
        // Every sound starts at volume 0.1.
        Assert.All(声音, s => Assert.Equal(0.1f, g.找("AudioManager/" + s).GetComponent<AudioSource>().volume));
        g.做("slide 主界面/音量 0.5");
        Assert.All(声音, s => Assert.Equal(0.5f, g.找("AudioManager/" + s).GetComponent<AudioSource>().volume));
        g.重启();
        Assert.Equal(0.5f, g.找("主界面/音量").GetComponent<Slider>().value);
        Assert.All(声音, s => Assert.Equal(0.5f, g.找("AudioManager/" + s).GetComponent<AudioSource>().volume));
    }

    [Fact]
    public void 进度_下次启动保留_按A清空保存的键()
    {
        using 游戏 g = new 游戏();
        g.开始();
        // Written straight into Data.data, so one win brings experience to 100 and the level to 2.
        Data.data.list属性[0].经验值 = 99;
        g.做("click 主界面/开战");
        g.等到(() => g.数("主界面/等级") == 2);
        g.重启();
        Assert.Equal(1, g.数("主界面/金币"));
        Assert.Equal(2, g.数("主界面/等级"));
        Assert.Equal("继续修仙", g.文字("开始Panel/开始修仙/Text"));
        Assert.False(g.找("开始Panel/名字").GetComponent<InputField>().interactable);

        // Key A deletes the saved keys, including progress and volume.
        g.做("key A");
        Assert.False(PlayerPrefs.HasKey("list属性"));
        Assert.False(PlayerPrefs.HasKey("音量"));
    }

    [Fact]
    public void 暂停再开战时怪物满血_精英怪星星与飘字一致()
    {
        using 游戏 g = new 游戏();
        g.开始();
        g.做("click 主界面/开战");
        g.等(0.4f);
        Assert.Equal("生命:27", g.文字("主界面/怪物/生命"));
        g.做("click 主界面/暂停");
        // Restarting after a pause brings the monster back to full, so after one more hit it again
        // reads 27.
        g.做("click 主界面/开战");
        g.等(1.2f);
        Assert.Equal("生命:27", g.文字("主界面/怪物/生命"));

        g.改存档(d => { d.list属性[0].攻击力 = 1000; d.list属性[0].防御力 = 1000; });
        g.做("click 主界面/精英怪");
        g.做("click 主界面/开战");
        System.Collections.Generic.HashSet<GameObject> 星星飘字 = new System.Collections.Generic.HashSet<GameObject>();
        // 1500 frames are thirty seconds; pausing at second 29 stops new rewards shortly before
        // the counts are compared.
        for (int i = 0; i < 30 * 50; i++)
        {
            if (i == 29 * 50)
            {
                g.做("click 主界面/暂停");
            }
            g.loop.Frame();
            // Collecting objects in a set counts each star label once though it stays visible
            // across many frames.
            星星飘字.UnionWith(g.子("主界面/魔王/奖励", "item奖励(Clone)").Where(o => o.GetComponent<Text>().text == "星星+1"));
        }
        Assert.True(g.数("主界面/金币") >= 20);
        // Every star gained matches exactly one star label.
        Assert.Equal(g.数("主界面/星星"), 星星飘字.Count);
    }
}
