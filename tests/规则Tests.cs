/*
 * Each test pins one rule of combat, rewards or pricing by its visible effect, with related cases
 * in one test. Stats are set through 改存档 when they must load as saved progress, or written to
 * Data.data directly when the running session is enough. Random rolls are repeated thirty times
 * and checked against the allowed range.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules that the jobs rest on, related cases grouped.</summary>
public class 规则Tests
{
    /// <summary>
    /// Starts a fight and returns the text of the monster's first damage label once it appears.
    /// </summary>
    static string 怪物第一次受伤(游戏 g)
    {
        g.做("click 主界面/开战");
        g.等到(() => g.看得见("主界面/怪物/受伤/item伤害(Clone)"));
        return g.文字("主界面/怪物/受伤/item伤害(Clone)");
    }

    [Fact]
    public void 伤害不低于零_暴击先翻倍攻击再减防御()
    {
        using (游戏 g = new 游戏())
        {
            g.开始();
            g.做("click 主界面/凶残怪");
            // Attack 6 against 凶残 defense 12 would go negative, so damage is clamped to 0 and
            // health stays 120.
            Assert.Equal("受伤-0", 怪物第一次受伤(g));
            Assert.Equal("生命:120", g.文字("主界面/怪物/生命"));
        }
        using (游戏 g = new 游戏())
        {
            g.开始();
            // Skill level 100 makes the first hit a crit: 6 doubled to 12 minus defense 3 deals 9,
            // leaving 21; subtracting defense first would give only 6.
            Data.data.list技能[0].破血狂攻 = 100;
            Assert.Equal("爆击-9", 怪物第一次受伤(g));
            Assert.Equal("生命:21", g.文字("主界面/怪物/生命"));
        }
    }

    [Fact]
    public void 连击每回合攻击两次_回血不超过最大生命()
    {
        using 游戏 g = new 游戏();
        g.开始();
        Data.data.list技能[0].嗜血连环 = 100;
        Data.data.list技能[0].生命恢复 = 1;
        g.做("click 主界面/开战");
        // Two hits of 3 in one round take the monster from 30 to 24.
        g.等到(() => g.看得见("主界面/怪物/受伤/item伤害(Clone)#2"));
        Assert.Equal("生命:24", g.文字("主界面/怪物/生命"));
        Assert.Equal("30", g.文字("主界面/魔王/生命"));
        // The heal shows +5, yet the boss already at 30 stays at 30.
        Assert.Equal("回血+5", g.文字("主界面/魔王/受伤/item伤害(Clone)"));
        g.等到(() => g.文字("主界面/魔王/生命") == "27");
        // After the monster hits the boss to 27, the next heal brings it to 30, not 32.
        g.等到(() => g.文字("主界面/怪物/生命") == "生命:21");
        Assert.Equal("30", g.文字("主界面/魔王/生命"));
    }

    [Fact]
    public void 胜利金币按每十级一段乘难度_普通怪不给星星()
    {
        using 游戏 g = new 游戏();
        g.改存档(d => { d.list属性[0].等级 = 35; d.list属性[0].攻击力 = 1000; d.list属性[0].防御力 = 1000; });
        g.做("click 主界面/开战");
        // The fight repeats, so coins build up over several wins; the count must land on 80
        // exactly.
        g.等到(() => g.数("主界面/金币") >= 80);
        Assert.Equal(80, g.数("主界面/金币"));
        Assert.Equal(0, g.数("主界面/星星"));
        g.做("click 主界面/精英怪");
        g.做("click 主界面/开战");
        g.等到(() => g.数("主界面/金币") > 80);
        // One 精英 win at level 35 adds 12 coins.
        Assert.Equal(92, g.数("主界面/金币"));
    }

    [Fact]
    public void 三十级及以下失败不扣金币星星()
    {
        using 游戏 g = new 游戏();
        // Level 30 is not above the threshold, so a loss costs nothing and shows no penalty label.
        g.改存档(d => { d.list属性[0].等级 = 30; d.list基础信息[0].Money = 5; d.list基础信息[0].Star = 5; });
        g.做("click 主界面/开战");
        g.等到(() => g.看得见("主界面/开战"));
        g.等(0.5f);
        Assert.Equal(5, g.数("主界面/金币"));
        Assert.Equal(5, g.数("主界面/星星"));
        Assert.Null(g.找("主界面/魔王/奖励/item奖励(Clone)"));
    }

    [Fact]
    public void 最后一关胜利后关闭并停战()
    {
        using 游戏 g = new 游戏();
        g.改存档(d =>
        {
            // Stage index 9 unlocks the tenth and last row.
            d.list基础信息[0].当前关卡 = 9;
            d.list属性[0].攻击力 = 200000;
            d.list属性[0].防御力 = 10000;
        });
        string 最后一关 = "挑战Panel/列表/item挑战(Clone)#10/";
        g.做("click " + 最后一关 + "挑战Button");
        Assert.Equal("如来佛祖", g.文字("主界面/怪物/名字"));
        g.做("click 主界面/开战");
        g.等到(() => g.看得见("主界面/开战"));
        Assert.False(g.找(最后一关 + "挑战Button").GetComponent<Button>().interactable);
        Assert.Equal("降服如来佛祖", g.文字(最后一关 + "称号/Text"));
        Assert.True(g.看得见("主界面/称号/称号10"));
        // Only the newest title is shown.
        Assert.False(g.看得见("主界面/称号/称号9"));
    }

    [Fact]
    public void 技能价格每十级一段_一百级封顶_钱不够不升级()
    {
        using 游戏 g = new 游戏();
        g.改存档(d => { d.list技能[0].生命恢复 = 9; d.list技能[0].破血狂攻 = 99; d.list基础信息[0].Money = 115; });
        // Skill level 9 costs 10 coins or 1 star; from level 10 it is 20 or 2.
        Assert.Equal(new[] { 10, 1 }, new[] { "金币", "星星" }.Select(s => g.数("技能Panel/生命恢复/" + s + "/所需")));
        g.做("click 技能Panel/生命恢复/金币/升级");
        Assert.Equal(10, g.数("技能Panel/生命恢复/等级"));
        Assert.Equal(new[] { 20, 2 }, new[] { "金币", "星星" }.Select(s => g.数("技能Panel/生命恢复/" + s + "/所需")));
        Assert.Equal(105, g.数("主界面/金币"));

        Assert.Equal(100, g.数("技能Panel/破血狂攻/金币/所需"));
        g.做("click 技能Panel/破血狂攻/金币/升级");
        Assert.Equal(100, g.数("技能Panel/破血狂攻/等级"));
        // At level 100 both upgrade buttons are hidden.
        Assert.False(g.看得见("技能Panel/破血狂攻/金币"));
        Assert.False(g.看得见("技能Panel/破血狂攻/星星"));

        g.做("click 技能Panel/嗜血连环/金币/升级");
        Assert.Equal(0, g.数("技能Panel/嗜血连环/等级"));
        // 115 − 10 − 100 leaves 5 coins, too few to pay for the next level, so the purchase is
        // refused.
        Assert.Equal(5, g.数("主界面/金币"));
    }

    [Fact]
    public void 装备价格每十级一段_一百级封顶_金币重铸只出白蓝_金装不能重铸()
    {
        using 游戏 g = new 游戏();
        g.改存档(d => { d.list装备[0].级别 = 9; d.list装备[1].级别 = 99; d.list装备[5].品质 = 3; d.list基础信息[0].Money = 1000; });
        // Gold quality (3) hides the reforge button.
        Assert.False(g.看得见("装备Panel/装备6/重铸"));
        g.做("click 装备Panel/装备1/升级");
        Assert.Equal(new[] { 10, 1 }, new[] { "消耗金币", "消耗星星" }.Select(s => g.数("装备Panel/确认/" + s)));
        g.做("click 装备Panel/确认/用金币");
        Assert.Equal(new[] { 20, 2 }, new[] { "消耗金币", "消耗星星" }.Select(s => g.数("装备Panel/确认/" + s)));
        Assert.Equal(20, g.数("装备Panel/装备1/属性"));

        g.做("click 装备Panel/装备2/升级");
        Assert.Equal(100, g.数("装备Panel/确认/消耗金币"));
        g.做("click 装备Panel/确认/用金币");
        Assert.Equal(100, g.数("装备Panel/装备2/级别"));
        Assert.False(g.看得见("装备Panel/确认"));
        Assert.False(g.看得见("装备Panel/装备2/升级"));

        g.做("click 装备Panel/装备3/重铸");
        HashSet<int> 品质 = new HashSet<int>();
        for (int i = 0; i < 30; i++)
        {
            g.做("click 装备Panel/确认/用金币");
            品质.Add(Data.data.list装备[2].品质);
            Assert.Equal(new[] { 10, 30 }[Data.data.list装备[2].品质], g.数("装备Panel/装备3/属性"));
        }
        // Thirty coin reforges yield only white (0) or blue (1), with a stat of 10 or 30.
        Assert.Subset(new HashSet<int> { 0, 1 }, 品质);
    }

    [Fact]
    public void 金币洗练只出白蓝_金色资质不能洗练()
    {
        using 游戏 g = new 游戏();
        g.改存档(d => { d.list资质[0].生命资质 = 3; d.list基础信息[0].Money = 100; });
        // A gold aptitude (3) hides both reroll buttons.
        Assert.False(g.看得见("资质Panel/生命/金币"));
        Assert.False(g.看得见("资质Panel/生命/星星"));
        for (int i = 0; i < 30; i++)
        {
            g.做("click 资质Panel/防御/金币/洗练");
            int 资质 = Data.data.list资质[0].防御资质;
            Assert.InRange(资质, 0, 1);
            // Grades 0 and 1 give 1 or 3 defense on top of a base of 2.
            Assert.Equal(new[] { 1, 3 }[资质] + 2, g.数("主界面/魔王/防御"));
        }
        // Each reroll costs one coin: 100 − 30 = 70.
        Assert.Equal(70, g.数("主界面/金币"));
    }
}
