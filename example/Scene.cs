/*
 * Builds, in code, the whole object tree the game runs on and links every script field to the
 * objects it needs. Each script gets a root object of its own named after it. The main screen's
 * texts, buttons and the two fighters hang under 主界面, and each panel builds its rows under its own
 * root. Helpers create a named child under a parent and add one component, so every object can be
 * reached by a slash path of names such as 技能Panel/生命恢复/金币/升级. Objects that must start hidden are
 * switched off at the end, and only the returned roots are walked by the loop.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene that Unity's scene file would hold: every script of the game on its object, every public
/// field linked, the prefabs beside it and blank placeholder sprites.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Nothing here calls Awake or Start, so every field is set before the loop's first frame wakes
    /// the scripts.
    /// </summary>
    public static GameObject[] Build()
    {
        // The five scripts without a panel each sit alone on a root object named after them, and
        // they are the first five roots returned below.
        Data data = 脚本<Data>("Data");
        GameManager gm = 脚本<GameManager>("GameManager");
        AudioManager am = 脚本<AudioManager>("AudioManager");
        广告Manager 广告manager = 脚本<广告Manager>("广告Manager");
        SocketManager socket = 脚本<SocketManager>("SocketManager");

        // A plain grouping object with no script: hiding it would hide everything beneath it.
        Transform 主界面 = new GameObject("主界面").transform;
        gm.textName = 文字("名字", 主界面);
        gm.textMoney = 文字("金币", 主界面);
        gm.textStar = 文字("星星", 主界面);
        gm.text当前经验值 = 文字("经验", 主界面);
        gm.text所需经验值 = 文字("所需经验", 主界面);
        gm.text等级 = 文字("等级", 主界面);
        gm.text战斗力 = 文字("战斗力", 主界面);
        am.audioSlider = 组件<Slider>("音量", 主界面);

        // The player's fighter and the enemy below reuse child names such as 生命 and 受伤. These stay
        // apart because their parents differ, as in 主界面/魔王/生命 and 主界面/怪物/生命.
        Transform 魔王 = 物体("魔王", 主界面);
        gm.iamgeBody = 组件<Image>("身体", 魔王);
        gm.image角 = 组件<Image>("角", 魔王);
        gm.image尾巴 = 组件<Image>("尾巴", 魔王);
        gm.textPlayerHp = 文字("生命", 魔王);
        gm.textPlayerHp_Max = 文字("最大生命", 魔王);
        gm.textPlayerAt = 文字("攻击", 魔王);
        gm.textPlayerDf = 文字("防御", 魔王);
        gm.transform魔王受伤位置 = 物体("受伤", 魔王);
        gm.transform魔王奖励位置 = 物体("奖励", 魔王);
        gm.go魔王攻击 = 攻击动画<魔王动画事件>(魔王, "魔王开始攻击", "魔王结束攻击");

        Transform 怪物 = 物体("怪物", 主界面);
        gm.textEnemyType = 文字("类型", 怪物);
        gm.textEnemyName = 文字("名字", 怪物);
        gm.textEnemyHp = 文字("生命", 怪物);
        gm.textEnemyAt = 文字("攻击", 怪物);
        gm.textEnemyDf = 文字("防御", 怪物);
        gm.transform敌人受伤位置 = 物体("受伤", 怪物);
        gm.go怪物攻击 = 攻击动画<怪物动画事件>(怪物, "怪物开始攻击", "怪物结束攻击");

        gm.button开战 = 按钮("开战", 主界面);
        gm.button暂停 = 按钮("暂停", 主界面);
        gm.button普通怪 = 按钮("普通怪", 主界面);
        gm.button凶残怪 = 按钮("凶残怪", 主界面);
        gm.button精英怪 = 按钮("精英怪", 主界面);

        Transform 称号 = 物体("称号", 主界面);
        // Ten title objects 称号1 to 称号10 go into list动态称号 in order, so index 0 holds 称号1. All of
        // them are hidden at the end of Build.
        for (int i = 1; i <= 10; i++)
        {
            gm.list动态称号.Add(物体("称号" + i, 称号).gameObject);
        }

        // The two floating-text templates get no parent and are not among the returned roots, so
        // the loop never wakes, updates or finds them. They are reached only through these fields.
        gm.item伤害 = 飘字("item伤害");
        gm.item奖励 = 飘字("item奖励");
        // Blank sprites are named by index from 0, so 图片("body", 10) gives body0 to body9. That
        // name is what an Image prints in show output.
        gm.listBody = 图片("body", 10);
        gm.list角 = 图片("角", 5);
        gm.list尾巴 = 图片("尾巴", 5);

        // The six sound sources are children of the AudioManager's own object, at paths such as
        // AudioManager/升级.
        am.audio背景音乐 = 组件<AudioSource>("背景音乐", am.transform);
        am.audio常规按键音 = 组件<AudioSource>("常规按键音", am.transform);
        am.audio升级 = 组件<AudioSource>("升级", am.transform);
        am.audio打造 = 组件<AudioSource>("打造", am.transform);
        am.audio哈哈 = 组件<AudioSource>("哈哈", am.transform);
        am.audio噢噢 = 组件<AudioSource>("噢噢", am.transform);

        技能Panel 技能 = 脚本<技能Panel>("技能Panel");
        (技能.text生命恢复, 技能.text生命恢复_所需金币, 技能.button金币升级_生命恢复, 技能.text生命恢复_所需星星, 技能.button星星升级_生命恢复) = 技能行("生命恢复", 技能.transform);
        (技能.text破血狂攻, 技能.text破血狂攻_所需金币, 技能.button金币升级_破血狂攻, 技能.text破血狂攻_所需星星, 技能.button星星升级_破血狂攻) = 技能行("破血狂攻", 技能.transform);
        (技能.text嗜血连环, 技能.text嗜血连环_所需金币, 技能.button金币升级_嗜血连环, 技能.text嗜血连环_所需星星, 技能.button星星升级_嗜血连环) = 技能行("嗜血连环", 技能.transform);

        装备Panel 装备 = 脚本<装备Panel>("装备Panel");
        装备.listSprite_装备 = 图片("品质", 4);
        // Six slots, 装备1 to 装备6. Each list gets one entry per slot in that order, so index 2 of
        // every list belongs to 装备3.
        for (int i = 1; i <= 6; i++)
        {
            Transform 槽 = 物体("装备" + i, 装备.transform);
            装备.list品质.Add(组件<Image>("品质", 槽));
            装备.list级别.Add(文字("级别", 槽));
            装备.list属性.Add(文字("属性", 槽));
            装备.list重铸.Add(按钮("重铸", 槽));
            装备.list升级.Add(按钮("升级", 槽));
        }
        Transform 确认 = 物体("确认", 装备.transform);
        装备.go确认Panel = 确认.gameObject;
        装备.textTitle = 文字("标题", 确认);
        装备.text消耗金币 = 文字("消耗金币", 确认);
        装备.text消耗星星 = 文字("消耗星星", 确认);
        装备.button消耗金币 = 按钮("用金币", 确认);
        装备.button消耗星星 = 按钮("用星星", 确认);

        资质Panel 资质 = 脚本<资质Panel>("资质Panel");
        资质.listSprite_资质 = 图片("资质", 4);
        (资质.image生命资质, 资质.button金币_生命, 资质.button星星_生命) = 资质行("生命", 资质.transform);
        (资质.image攻击资质, 资质.button金币_攻击, 资质.button星星_攻击) = 资质行("攻击", 资质.transform);
        (资质.image防御资质, 资质.button金币_防御, 资质.button星星_防御) = 资质行("防御", 资质.transform);

        挑战Panel 挑战 = 脚本<挑战Panel>("挑战Panel");
        挑战.transform挑战 = 物体("列表", 挑战.transform);
        // Like item挑战 and item排行榜 below, this template has no parent and is not a returned root.
        挑战.item挑战 = new GameObject("item挑战");
        // The row template's button is named 挑战Button but labelled 挑战. 关卡 and 称号 each wrap a Text
        // child named Text.
        按钮("挑战Button", 挑战.item挑战.transform, "挑战");
        文字("Text", 物体("关卡", 挑战.item挑战.transform));
        文字("Text", 物体("称号", 挑战.item挑战.transform));
        gm.panel挑战 = 挑战;

        排行榜Panel 排行榜 = 脚本<排行榜Panel>("排行榜Panel");
        gm.toggle排行榜 = 组件<Toggle>("开关", 排行榜.transform);
        排行榜.layout排行榜 = 物体("列表", 排行榜.transform);
        排行榜.item排行榜 = new GameObject("item排行榜");
        文字("名次", 排行榜.item排行榜.transform);
        文字("名字", 排行榜.item排行榜.transform);
        文字("分数", 排行榜.item排行榜.transform);
        gm.panel排行榜 = 排行榜;

        广告Controller 广告 = 脚本<广告Controller>("广告Panel");
        广告.button确认开启 = 按钮("确认开启", 广告.transform);
        // One button serves both scripts: gm.button开启广告 and 广告.button确认开启 are the same object, at
        // 广告Panel/确认开启.
        gm.button开启广告 = 广告.button确认开启;
        广告.button插屏广告 = 按钮("插屏广告", 广告.transform);
        广告.button激励视频 = 按钮("激励视频", 广告.transform);
        广告.go激励视频 = 物体("激励视频弹窗", 广告.transform).gameObject;
        广告.button确认_激励视频 = 按钮("确认", 广告.go激励视频.transform);
        广告.go插屏广告 = 物体("插屏广告弹窗", 广告.transform).gameObject;
        广告.button确认_插屏广告 = 按钮("确认", 广告.go插屏广告.transform);

        开始Panel 开始 = 脚本<开始Panel>("开始Panel");
        开始.input名字 = 组件<InputField>("名字", 开始.transform);
        // This must be set before anything types into the field, since InputField.text writes
        // straight into its textComponent.
        开始.input名字.textComponent = 文字("Text", 开始.input名字.transform);
        开始.button开始修仙 = 按钮("开始修仙", 开始.transform);
        // This relies on 按钮 having put the label in a child named Text.
        开始.text开始修仙 = 开始.button开始修仙.transform.Find("Text").GetComponent<Text>();
        // The start panel's name text is the very Text the main screen shows, so writing through
        // either one changes both.
        开始.text名字 = gm.textName;
        // The leaderboard reads the name from the input field's own Text, which typing into
        // 开始Panel/名字 fills.
        排行榜.text名字 = 开始.input名字.textComponent;

        // These are hidden before the first frame, so the loop neither wakes nor updates the
        // scripts under them and show omits them. Commands cannot reach them until something
        // activates them, and activating an attack object restarts its Animator.
        foreach (GameObject go in gm.list动态称号.Concat(new[] { gm.go魔王攻击, gm.go怪物攻击, 广告.button插屏广告.gameObject, 广告.button激励视频.gameObject, 广告.go激励视频, 广告.go插屏广告, 装备.go确认Panel }))
        {
            go.SetActive(false);
        }

        // Only these thirteen roots are walked by the loop and searched by path.
        return new[] { data.gameObject, gm.gameObject, am.gameObject, 广告manager.gameObject, socket.gameObject, 主界面.gameObject, 技能.gameObject, 装备.gameObject, 资质.gameObject, 挑战.gameObject, 排行榜.gameObject, 广告.gameObject, 开始.gameObject };
    }

    /// <summary>
    /// Every script gets a fresh root object with no parent. The loop sees it only if Build returns
    /// it.
    /// </summary>
    static T 脚本<T>(string 名字) where T : Component, new()
    {
        return new GameObject(名字).AddComponent<T>();
    }

    static Transform 物体(string 名字, Transform 父)
    {
        Transform t = new GameObject(名字).transform;
        t.SetParent(父);
        return t;
    }

    /// <summary>
    /// Each call makes a new named child that holds just this component beside its Transform.
    /// </summary>
    static T 组件<T>(string 名字, Transform 父) where T : Component, new()
    {
        return 物体(名字, 父).gameObject.AddComponent<T>();
    }

    static Text 文字(string 名字, Transform 父)
    {
        return 组件<Text>(名字, 父);
    }

    /// <summary>A button with its label in a child named Text.</summary>
    static Button 按钮(string 名字, Transform 父, string 标签 = null)
    {
        // The label child is always named Text. It shows 标签 when one is given, and otherwise the
        // button's own name.
        Button b = 组件<Button>(名字, 父);
        文字("Text", b.transform).text = 标签 ?? 名字;
        return b;
    }

    /// <summary>The attack object: hidden, with its script and the two events of its animation.</summary>
    static GameObject 攻击动画<T>(Transform 父, string 开始, string 结束) where T : MonoBehaviour, new()
    {
        // The object carries the given script and an Animator whose two events, at 0.3 s and 0.6 s
        // of clip time, call 开始 and then 结束 by name on that object's scripts. It is hidden at the
        // end of Build, so each later activation starts the clip over.
        T 脚本 = 组件<T>("攻击动画", 父);
        Animator 动画 = 脚本.gameObject.AddComponent<Animator>();
        动画.events.Add(new AnimationEvent { functionName = 开始, time = 0.3f });
        动画.events.Add(new AnimationEvent { functionName = 结束, time = 0.6f });
        return 脚本.gameObject;
    }

    static GameObject 飘字(string 名字)
    {
        // One template type serves both damage and reward text: a Text plus an Item伤害 script on
        // the same object.
        GameObject go = new GameObject(名字);
        go.AddComponent<Text>();
        go.AddComponent<Item伤害>();
        return go;
    }

    static List<Sprite> 图片(string 名字, int 数量)
    {
        return Enumerable.Range(0, 数量).Select(i => new Sprite { name = 名字 + i }).ToList();
    }

    /// <summary>A skill row: its level, then gold and star cost and button, each pair in a parent of its own.</summary>
    static (Text, Text, Button, Text, Button) 技能行(string 名字, Transform 父)
    {
        // The gold and star halves each get children named 所需 and 升级, kept apart by their parents,
        // as in 技能Panel/生命恢复/金币/升级 and 技能Panel/生命恢复/星星/升级.
        Transform 行 = 物体(名字, 父);
        Transform 金币 = 物体("金币", 行);
        Transform 星星 = 物体("星星", 行);
        return (文字("等级", 行), 文字("所需", 金币), 按钮("升级", 金币), 文字("所需", 星星), 按钮("升级", 星星));
    }

    /// <summary>An aptitude row: its image, and the gold and star reroll buttons, each in a parent of its own.</summary>
    static (Image, Button, Button) 资质行(string 名字, Transform 父)
    {
        Transform 行 = 物体(名字, 父);
        // Both reroll buttons are named 洗练, so only their parents 金币 and 星星 tell them apart in a
        // path.
        return (组件<Image>("资质", 行), 按钮("洗练", 物体("金币", 行)), 按钮("洗练", 物体("星星", 行)));
    }
}
