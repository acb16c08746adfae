/*
 * Upgrade panel for three skill levels stored in Data.data.list技能[0]. Each skill has a coin button
 * and a star button. A click adds one level if Money or Star in Data.data.list基础信息[0] covers the
 * cached cost. All six costs are then recomputed from the current levels by 金币升级检测 and 星星升级检测,
 * which also write the cost labels, and GameManager.gm.战斗力计算 is called. Costs step up every 10
 * levels, and a level of 100 or more hides the buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class 技能Panel : MonoBehaviour
{
    [Header("控件")]
    public Text text生命恢复;
    public Text text破血狂攻;
    public Text text嗜血连环;
    public Text text生命恢复_所需金币;
    public Text text破血狂攻_所需金币;
    public Text text嗜血连环_所需金币;
    public Text text生命恢复_所需星星;
    public Text text破血狂攻_所需星星;
    public Text text嗜血连环_所需星星;
    public Button button金币升级_生命恢复;
    public Button button金币升级_破血狂攻;
    public Button button金币升级_嗜血连环;
    public Button button星星升级_生命恢复;
    public Button button星星升级_破血狂攻;
    public Button button星星升级_嗜血连环;

    /// <summary>
    /// Cached prices shared by the cost checks and the click handlers. They stay 0 until Start runs
    /// the checks, and they must be refreshed after any level change because the handlers compare
    /// balances against them.
    /// </summary>
    private int 升级所需金币_生命恢复;
    private int 升级所需金币_破血狂攻;
    private int 升级所需金币_嗜血连环;
    private int 升级所需星星_生命恢复;
    private int 升级所需星星_破血狂攻;
    private int 升级所需星星_嗜血连环;

    // Start is called before the first frame update
    void Start()
    {
        // Each lambda passes a fixed skill string that the handlers compare with ==. These strings
        // must match the ones tested in OnButton金币升级 and OnButton星星升级 exactly, or the click does
        // nothing but refresh.
        button金币升级_生命恢复.onClick.AddListener(() => { OnButton金币升级("生命恢复"); });
        button金币升级_破血狂攻.onClick.AddListener(() => { OnButton金币升级("破血狂攻"); });
        button金币升级_嗜血连环.onClick.AddListener(() => { OnButton金币升级("嗜血连环"); });
        button星星升级_生命恢复.onClick.AddListener(() => { OnButton星星升级("生命恢复"); });
        button星星升级_破血狂攻.onClick.AddListener(() => { OnButton星星升级("破血狂攻"); });
        button星星升级_嗜血连环.onClick.AddListener(() => { OnButton星星升级("嗜血连环"); });

        // This first call clamps any level above 100 down to 100 before the costs are computed.
        初始化技能();

        升级所需金币_生命恢复 = 金币升级检测(Data.data.list技能[0].生命恢复, 升级所需金币_生命恢复, text生命恢复_所需金币, button金币升级_生命恢复);
        升级所需金币_破血狂攻 = 金币升级检测(Data.data.list技能[0].破血狂攻, 升级所需金币_破血狂攻, text破血狂攻_所需金币, button金币升级_破血狂攻);
        升级所需金币_嗜血连环 = 金币升级检测(Data.data.list技能[0].嗜血连环, 升级所需金币_嗜血连环, text嗜血连环_所需金币, button金币升级_嗜血连环);

        升级所需星星_生命恢复 = 星星升级检测(Data.data.list技能[0].生命恢复, 升级所需星星_生命恢复, text生命恢复_所需星星, button星星升级_生命恢复);
        升级所需星星_破血狂攻 = 星星升级检测(Data.data.list技能[0].破血狂攻, 升级所需星星_破血狂攻, text破血狂攻_所需星星, button星星升级_破血狂攻);
        升级所需星星_嗜血连环 = 星星升级检测(Data.data.list技能[0].嗜血连环, 升级所需星星_嗜血连环, text嗜血连环_所需星星, button星星升级_嗜血连环);

        初始化技能();
    }

    private void 初始化技能()
    {
        text生命恢复.text = Data.data.list技能[0].生命恢复 + string.Empty;
        text破血狂攻.text = Data.data.list技能[0].破血狂攻 + string.Empty;
        text嗜血连环.text = Data.data.list技能[0].嗜血连环 + string.Empty;

        // The clamp writes back into the shared skill data, not just the display, and both upgrade
        // buttons for that skill are hidden.
        if (Data.data.list技能[0].生命恢复 >= 100)
        {
            Data.data.list技能[0].生命恢复 = 100;
            button金币升级_生命恢复.gameObject.SetActive(false);
            button星星升级_生命恢复.gameObject.SetActive(false);
        }
        if (Data.data.list技能[0].破血狂攻 >= 100)
        {
            Data.data.list技能[0].破血狂攻 = 100;
            button金币升级_破血狂攻.gameObject.SetActive(false);
            button星星升级_破血狂攻.gameObject.SetActive(false);
        }
        if (Data.data.list技能[0].嗜血连环 >= 100)
        {
            Data.data.list技能[0].嗜血连环 = 100;
            button金币升级_嗜血连环.gameObject.SetActive(false);
            button星星升级_嗜血连环.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 金币升级检测
    /// </summary>
    /// <param name="技能级别"></param>
    /// <param name="技能所需金币"></param>
    /// <param name="text技能"></param>
    /// <returns></returns>
    private int 金币升级检测(int 技能级别, int 技能所需金币, Text text技能, Button button技能)
    {
        if (技能级别 >= 100)
        {
            // Hides the button's parent object, so everything else under that parent disappears
            // too.
            button技能.transform.parent.gameObject.SetActive(false);
        }
        if (技能级别 < 10)
        {
            技能所需金币 = 10;
        }
        if (10 <= 技能级别 && 技能级别 < 20)
        {
            技能所需金币 = 20;
        }
        if (20 <= 技能级别 && 技能级别 < 30)
        {
            技能所需金币 = 30;
        }
        if (30 <= 技能级别 && 技能级别 < 40)
        {
            技能所需金币 = 40;
        }
        if (40 <= 技能级别 && 技能级别 < 50)
        {
            技能所需金币 = 50;
        }
        if (50 <= 技能级别 && 技能级别 < 60)
        {
            技能所需金币 = 60;
        }
        if (60 <= 技能级别 && 技能级别 < 70)
        {
            技能所需金币 = 70;
        }
        if (70 <= 技能级别 && 技能级别 < 80)
        {
            技能所需金币 = 80;
        }
        if (80 <= 技能级别 && 技能级别 < 90)
        {
            技能所需金币 = 90;
        }
        if (90 <= 技能级别 && 技能级别 < 100)
        {
            技能所需金币 = 100;
        }
        text技能.text = 技能所需金币 + string.Empty;

        return 技能所需金币;
    }

    /// <summary>
    /// 星星升级检测
    /// </summary>
    /// <param name="技能级别"></param>
    /// <param name="技能所需星星"></param>
    /// <param name="text技能"></param>
    /// <returns></returns>
    private int 星星升级检测(int 技能级别, int 技能所需星星, Text text技能, Button button技能)
    {
        if (技能级别 >= 100)
        {
            button技能.transform.parent.gameObject.SetActive(false);
        }
        if (技能级别 < 10)
        {
            技能所需星星 = 1;
        }
        if (10 <= 技能级别 && 技能级别 < 20)
        {
            技能所需星星 = 2;
        }
        if (20 <= 技能级别 && 技能级别 < 30)
        {
            技能所需星星 = 3;
        }
        if (30 <= 技能级别 && 技能级别 < 40)
        {
            技能所需星星 = 4;
        }
        if (40 <= 技能级别 && 技能级别 < 50)
        {
            技能所需星星 = 5;
        }
        if (50 <= 技能级别 && 技能级别 < 60)
        {
            技能所需星星 = 6;
        }
        if (60 <= 技能级别 && 技能级别 < 70)
        {
            技能所需星星 = 7;
        }
        if (70 <= 技能级别 && 技能级别 < 80)
        {
            技能所需星星 = 8;
        }
        if (80 <= 技能级别 && 技能级别 < 90)
        {
            技能所需星星 = 9;
        }
        if (90 <= 技能级别 && 技能级别 < 100)
        {
            技能所需星星 = 10;
        }
        text技能.text = 技能所需星星 + string.Empty;

        return 技能所需星星;
    }

    /// <summary>
    /// Only the branch whose string matches and whose Money covers the cached cost runs. With too
    /// little money nothing is bought, but the costs are still recomputed. Example: level 9, cost
    /// 10 and Money 25 leave level 10 and Money 15, and the recomputation raises the cost to 20.
    /// </summary>
    private void OnButton金币升级(string type技能)
    {
        if (type技能 == "生命恢复" && Data.data.list基础信息[0].Money >= 升级所需金币_生命恢复)
        {
            Data.data.list技能[0].生命恢复 += 1;
            text生命恢复.text = Data.data.list技能[0].生命恢复 + string.Empty;
            Data.data.list基础信息[0].Money -= 升级所需金币_生命恢复;
            GameManager.gm.textMoney.text = Data.data.list基础信息[0].Money + string.Empty;
            AudioManager.am.audio升级.Play();
        }
        if (type技能 == "破血狂攻" && Data.data.list基础信息[0].Money >= 升级所需金币_破血狂攻)
        {
            Data.data.list技能[0].破血狂攻 += 1;
            text破血狂攻.text = Data.data.list技能[0].破血狂攻 + string.Empty;
            Data.data.list基础信息[0].Money -= 升级所需金币_破血狂攻;
            GameManager.gm.textMoney.text = Data.data.list基础信息[0].Money + string.Empty;
            AudioManager.am.audio升级.Play();
        }
        if (type技能 == "嗜血连环" && Data.data.list基础信息[0].Money >= 升级所需金币_嗜血连环)
        {
            Data.data.list技能[0].嗜血连环 += 1;
            text嗜血连环.text = Data.data.list技能[0].嗜血连环 + string.Empty;
            Data.data.list基础信息[0].Money -= 升级所需金币_嗜血连环;
            GameManager.gm.textMoney.text = Data.data.list基础信息[0].Money + string.Empty;
            AudioManager.am.audio升级.Play();
        }

        // All six prices are recomputed because a coin purchase also moves the skill's star price
        // band, and vice versa.
        升级所需金币_生命恢复 = 金币升级检测(Data.data.list技能[0].生命恢复, 升级所需金币_生命恢复, text生命恢复_所需金币, button金币升级_生命恢复);
        升级所需金币_破血狂攻 = 金币升级检测(Data.data.list技能[0].破血狂攻, 升级所需金币_破血狂攻, text破血狂攻_所需金币, button金币升级_破血狂攻);
        升级所需金币_嗜血连环 = 金币升级检测(Data.data.list技能[0].嗜血连环, 升级所需金币_嗜血连环, text嗜血连环_所需金币, button金币升级_嗜血连环);
        升级所需星星_生命恢复 = 星星升级检测(Data.data.list技能[0].生命恢复, 升级所需星星_生命恢复, text生命恢复_所需星星, button星星升级_生命恢复);
        升级所需星星_破血狂攻 = 星星升级检测(Data.data.list技能[0].破血狂攻, 升级所需星星_破血狂攻, text破血狂攻_所需星星, button星星升级_破血狂攻);
        升级所需星星_嗜血连环 = 星星升级检测(Data.data.list技能[0].嗜血连环, 升级所需星星_嗜血连环, text嗜血连环_所需星星, button星星升级_嗜血连环);

        // Called after every click, whether or not anything was bought.
        GameManager.gm.战斗力计算();
    }
    /// <summary>
    /// Mirrors the coin handler but spends Star. For example, level 19 with star cost 2 and 5 stars
    /// leaves level 20 and 3 stars, and the star price then becomes 3.
    /// </summary>
    private void OnButton星星升级(string type技能)
    {
        if (type技能 == "生命恢复" && Data.data.list基础信息[0].Star >= 升级所需星星_生命恢复)
        {
            Data.data.list技能[0].生命恢复 += 1;
            text生命恢复.text = Data.data.list技能[0].生命恢复 + string.Empty;
            Data.data.list基础信息[0].Star -= 升级所需星星_生命恢复;
            GameManager.gm.textStar.text = Data.data.list基础信息[0].Star + string.Empty;
            AudioManager.am.audio升级.Play();
        }
        if (type技能 == "破血狂攻" && Data.data.list基础信息[0].Star >= 升级所需星星_破血狂攻)
        {
            Data.data.list技能[0].破血狂攻 += 1;
            text破血狂攻.text = Data.data.list技能[0].破血狂攻 + string.Empty;
            Data.data.list基础信息[0].Star -= 升级所需星星_破血狂攻;
            GameManager.gm.textStar.text = Data.data.list基础信息[0].Star + string.Empty;
            AudioManager.am.audio升级.Play();
        }
        if (type技能 == "嗜血连环" && Data.data.list基础信息[0].Star >= 升级所需星星_嗜血连环)
        {
            Data.data.list技能[0].嗜血连环 += 1;
            text嗜血连环.text = Data.data.list技能[0].嗜血连环 + string.Empty;
            Data.data.list基础信息[0].Star -= 升级所需星星_嗜血连环;
            GameManager.gm.textStar.text = Data.data.list基础信息[0].Star + string.Empty;
            AudioManager.am.audio升级.Play();
        }

        升级所需金币_生命恢复 = 金币升级检测(Data.data.list技能[0].生命恢复, 升级所需金币_生命恢复, text生命恢复_所需金币, button金币升级_生命恢复);
        升级所需金币_破血狂攻 = 金币升级检测(Data.data.list技能[0].破血狂攻, 升级所需金币_破血狂攻, text破血狂攻_所需金币, button金币升级_破血狂攻);
        升级所需金币_嗜血连环 = 金币升级检测(Data.data.list技能[0].嗜血连环, 升级所需金币_嗜血连环, text嗜血连环_所需金币, button金币升级_嗜血连环);
        升级所需星星_生命恢复 = 星星升级检测(Data.data.list技能[0].生命恢复, 升级所需星星_生命恢复, text生命恢复_所需星星, button星星升级_生命恢复);
        升级所需星星_破血狂攻 = 星星升级检测(Data.data.list技能[0].破血狂攻, 升级所需星星_破血狂攻, text破血狂攻_所需星星, button星星升级_破血狂攻);
        升级所需星星_嗜血连环 = 星星升级检测(Data.data.list技能[0].嗜血连环, 升级所需星星_嗜血连环, text嗜血连环_所需星星, button星星升级_嗜血连环);

        GameManager.gm.战斗力计算();
    }
}
