/*
 * Shows each equipment slot's quality, level and stat. It runs a confirmation panel for reforging
 * a slot's quality or raising its level, paid with gold or stars. A row button stores its slot in
 * 当前索引 and its mode in 重铸还是升级, and the two confirm buttons then act on that stored slot and mode,
 * so the row opened last decides what a confirm changes. Each paid action writes Data.data.list装备,
 * recomputes the slot's stat in 属性更新 and asks GameManager to refresh the matching player total.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class 装备Panel : MonoBehaviour
{
    /// <summary>
    /// Sprites indexed by quality 0 to 3. The quality value from the data is used directly as the
    /// index.
    /// </summary>
    public List<Sprite> listSprite_装备 = new List<Sprite>();
    /// <summary>
    /// These six lists are parallel: entry i belongs to equipment slot i, and each needs at least
    /// as many entries as Data.data.list装备.
    /// </summary>
    public List<Image> list品质 = new List<Image>();
    public List<Text> list级别 = new List<Text>();
    public List<Text> list属性 = new List<Text>();
    public List<Button> list重铸 = new List<Button>();
    public List<Button> list升级 = new List<Button>();
    public GameObject go确认Panel;
    public Text textTitle;
    public Text text消耗金币;
    public Text text消耗星星;
    public Button button消耗金币;
    public Button button消耗星星;

    /// <summary>
    /// Mode set by the row button that opened the panel. The confirm handlers compare it with the
    /// exact strings "重铸" and "升级".
    /// </summary>
    private string 重铸还是升级;
    private int 当前索引;
    /// <summary>
    /// Costs worked out when the upgrade panel opens and again after each upgrade. The confirm
    /// handlers charge these stored values.
    /// </summary>
    private int 当前升级所需金币, 当前升级所需星星;

    void Start()
    {
        button消耗金币.onClick.AddListener(OnButton消耗金币);
        button消耗星星.onClick.AddListener(OnButton消耗星星);

        初始化装备();
        // 当前索引 is still 0 here, so this check uses slot 0's level to show or hide that slot's
        // upgrade button and the two confirm buttons.
        升级检测();
    }

    void 初始化装备()
    {
        for (int i = 0; i < Data.data.list装备.Count; i++)
        {
            list品质[i].sprite = listSprite_装备[Data.data.list装备[i].品质];
            list级别[i].text = Data.data.list装备[i].级别 + "";
            list属性[i].text = Data.data.list装备[i].属性 + "";


            int index = i;
            list重铸[i].onClick.AddListener(delegate { OnButton重铸(index); });
            list升级[i].onClick.AddListener(delegate { OnButton升级(index); });

            //禁用操作
            if (Data.data.list装备[i].品质 == 3)
            {
                // Gold quality (3) cannot be reforged, and level 100 or more cannot be upgraded,
                // so those row buttons start hidden.
                list重铸[i].gameObject.SetActive(false);
            }
            //升级到100禁用操作
            if (Data.data.list装备[i].级别 >= 100)
            {
                list升级[i].gameObject.SetActive(false);
            }
        }
    }

    void OnButton重铸(int index)
    {
        重铸还是升级 = "重铸";
        当前索引 = index;

        go确认Panel.SetActive(true);
        textTitle.text = 重铸还是升级;

        button消耗金币.transform.Find("Text").GetComponent<Text>().text = "重铸";
        button消耗星星.transform.Find("Text").GetComponent<Text>().text = "重铸";

        // For a gold-quality slot this hides both confirm buttons and closes the panel at once.
        // Otherwise it shows them again, since an earlier check may have hidden them.
        品质检测();

        // A reforge always costs 1 gold or 1 star, whatever the slot.
        text消耗金币.text = 1 + "";
        text消耗星星.text = 1 + "";
    }

    void OnButton升级(int index)
    {
        重铸还是升级 = "升级";
        当前索引 = index;

        go确认Panel.SetActive(true);
        textTitle.text = 重铸还是升级;

        button消耗金币.transform.Find("Text").GetComponent<Text>().text = "升级";
        button消耗星星.transform.Find("Text").GetComponent<Text>().text = "升级";

        // A slot at level 100 or more closes the panel here instead of showing costs.
        升级检测();

        金币升级消耗检测();
        星星升级消耗检测();
    }

    /// <summary>
    /// At level 100 or more, hides the slot's upgrade button, both confirm buttons and the panel.
    /// Below that it shows the buttons again.
    /// </summary>
    void 升级检测()
    {
        if (Data.data.list装备[当前索引].级别 >= 100)
        {
            //禁用操作
            list升级[当前索引].gameObject.SetActive(false);
            button消耗金币.gameObject.SetActive(false);
            button消耗星星.gameObject.SetActive(false);

            //关闭浮动窗口
            go确认Panel.SetActive(false);
            return;
        }

        //开启操作
        list升级[当前索引].gameObject.SetActive(true);
        button消耗金币.gameObject.SetActive(true);
        button消耗星星.gameObject.SetActive(true);
    }

    void 品质检测()
    {
        if (Data.data.list装备[当前索引].品质 == 3)
        {
            list重铸[当前索引].gameObject.SetActive(false);
            button消耗金币.gameObject.SetActive(false);
            button消耗星星.gameObject.SetActive(false);

            go确认Panel.SetActive(false);
            return;
        }

        list重铸[当前索引].gameObject.SetActive(true);
        button消耗金币.gameObject.SetActive(true);
        button消耗星星.gameObject.SetActive(true);
    }

    /// <summary>
    /// Gold cost is 10 per started block of ten levels. Level 37 falls in 30–39 and costs 40, and
    /// levels 0–9 cost 10. At level 100 or more no branch matches, so the previous value is kept.
    /// </summary>
    void 金币升级消耗检测()
    {
        if (Data.data.list装备[当前索引].级别 < 10)
        {
            当前升级所需金币 = 10;
        }
        if (10 <= Data.data.list装备[当前索引].级别 && Data.data.list装备[当前索引].级别 < 20)
        {
            当前升级所需金币 = 20;
        }
        if (20 <= Data.data.list装备[当前索引].级别 && Data.data.list装备[当前索引].级别 < 30)
        {
            当前升级所需金币 = 30;
        }
        if (30 <= Data.data.list装备[当前索引].级别 && Data.data.list装备[当前索引].级别 < 40)
        {
            当前升级所需金币 = 40;
        }
        if (40 <= Data.data.list装备[当前索引].级别 && Data.data.list装备[当前索引].级别 < 50)
        {
            当前升级所需金币 = 50;
        }
        if (50 <= Data.data.list装备[当前索引].级别 && Data.data.list装备[当前索引].级别 < 60)
        {
            当前升级所需金币 = 60;
        }
        if (60 <= Data.data.list装备[当前索引].级别 && Data.data.list装备[当前索引].级别 < 70)
        {
            当前升级所需金币 = 70;
        }
        if (70 <= Data.data.list装备[当前索引].级别 && Data.data.list装备[当前索引].级别 < 80)
        {
            当前升级所需金币 = 80;
        }
        if (80 <= Data.data.list装备[当前索引].级别 && Data.data.list装备[当前索引].级别 < 90)
        {
            当前升级所需金币 = 90;
        }
        if (90 <= Data.data.list装备[当前索引].级别 && Data.data.list装备[当前索引].级别 < 100)
        {
            当前升级所需金币 = 100;
        }

        text消耗金币.text = 当前升级所需金币 + "";
    }

    /// <summary>
    /// Star cost uses the same bands at one star per block. Level 37 costs 4 and level 95 costs 10.
    /// </summary>
    void 星星升级消耗检测()
    {
        if (Data.data.list装备[当前索引].级别 < 10)
        {
            当前升级所需星星 = 1;
        }
        if (10 <= Data.data.list装备[当前索引].级别 && Data.data.list装备[当前索引].级别 < 20)
        {
            当前升级所需星星 = 2;
        }
        if (20 <= Data.data.list装备[当前索引].级别 && Data.data.list装备[当前索引].级别 < 30)
        {
            当前升级所需星星 = 3;
        }
        if (30 <= Data.data.list装备[当前索引].级别 && Data.data.list装备[当前索引].级别 < 40)
        {
            当前升级所需星星 = 4;
        }
        if (40 <= Data.data.list装备[当前索引].级别 && Data.data.list装备[当前索引].级别 < 50)
        {
            当前升级所需星星 = 5;
        }
        if (50 <= Data.data.list装备[当前索引].级别 && Data.data.list装备[当前索引].级别 < 60)
        {
            当前升级所需星星 = 6;
        }
        if (60 <= Data.data.list装备[当前索引].级别 && Data.data.list装备[当前索引].级别 < 70)
        {
            当前升级所需星星 = 7;
        }
        if (70 <= Data.data.list装备[当前索引].级别 && Data.data.list装备[当前索引].级别 < 80)
        {
            当前升级所需星星 = 8;
        }
        if (80 <= Data.data.list装备[当前索引].级别 && Data.data.list装备[当前索引].级别 < 90)
        {
            当前升级所需星星 = 9;
        }
        if (90 <= Data.data.list装备[当前索引].级别 && Data.data.list装备[当前索引].级别 < 100)
        {
            当前升级所需星星 = 10;
        }

        text消耗星星.text = 当前升级所需星星 + "";
    }

    /// <summary>
    /// Recomputes the slot's stat from scratch as slot-pair base × quality factor × level,
    /// truncated to an int.
    /// </summary>
    void 属性更新()
    {
        int 基础数值 = 0;
        // Slots 0–1 use 20, slots 2–3 use 100 and slots 4–5 use 10. Any other slot index keeps 0,
        // so its stat becomes 0.
        if (当前索引 == 0 || 当前索引 == 1)
        {
            基础数值 = 20;
        }
        if (当前索引 == 2 || 当前索引 == 3)
        {
            基础数值 = 100;
        }
        if (当前索引 == 4 || 当前索引 == 5)
        {
            基础数值 = 10;
        }

        // Quality factors are 0.1, 0.3, 0.6 and 1.0 for qualities 0 to 3. For example, slot 2 at
        // quality 3 and level 15 gives 100 × 15 = 1500. The float products of lower qualities are
        // truncated toward zero.
        if (Data.data.list装备[当前索引].品质 == 0)
        {
            Data.data.list装备[当前索引].属性 = (int)(基础数值 * 0.1f * Data.data.list装备[当前索引].级别);
        }
        if (Data.data.list装备[当前索引].品质 == 1)
        {
            Data.data.list装备[当前索引].属性 = (int)(基础数值 * 0.3f * Data.data.list装备[当前索引].级别);
        }
        if (Data.data.list装备[当前索引].品质 == 2)
        {
            Data.data.list装备[当前索引].属性 = (int)(基础数值 * 0.6f * Data.data.list装备[当前索引].级别);
        }
        if (Data.data.list装备[当前索引].品质 == 3)
        {
            Data.data.list装备[当前索引].属性 = 基础数值 * Data.data.list装备[当前索引].级别;
        }

        list属性[当前索引].text = Data.data.list装备[当前索引].属性 + "";

        //属性的加成影响
        if (当前索引 == 0 || 当前索引 == 1)
        {
            // The same slot pairs as the bases above decide which total GameManager recomputes:
            // attack for 0–1, health for 2–3, defence for 4–5.
            GameManager.gm.更新攻击力();
        }
        if (当前索引 == 2 || 当前索引 == 3)
        {
            GameManager.gm.更新生命值();
        }
        if (当前索引 == 4 || 当前索引 == 5)
        {
            GameManager.gm.更新防御力();
        }
    }

    void OnButton消耗金币()
    {
        //如果是重铸
        if (重铸还是升级 == "重铸" && Data.data.list基础信息[0].Money >= 1)
        {
            // Gold reforging needs at least 1 gold. Without it the click does nothing and shows no
            // message.
            Data.data.list基础信息[0].Money -= 1;//减钱
            GameManager.gm.textMoney.text = Data.data.list基础信息[0].Money + "";
            // Range with int arguments excludes the upper bound, so random is 1 to 500. 1–300
            // (60%) gives quality 0 and 301–500 (40%) gives quality 1, so a gold reforge never
            // reaches quality 2 or 3.
            int random = Random.Range(1, 501);

            if (0 < random && random <= 300)//重铸出白装
            {
                Data.data.list装备[当前索引].品质 = 0;
                list品质[当前索引].sprite = listSprite_装备[0];
            }
            if (300 < random && random <= 500)//重铸出蓝装
            {
                Data.data.list装备[当前索引].品质 = 1;
                list品质[当前索引].sprite = listSprite_装备[1];
            }

            // Quality here is only 0 or 1, so this check shows the confirm buttons again before
            // the stat is recomputed.
            品质检测();
            属性更新();
            AudioManager.am.audio打造.Play();
        }
        //如果是升级
        if (重铸还是升级 == "升级" && Data.data.list基础信息[0].Money >= 当前升级所需金币)
        {
            // Charges the cost stored when the panel opened or after the last upgrade, then raises
            // the level by exactly 1.
            Data.data.list基础信息[0].Money -= 当前升级所需金币;//减钱
            GameManager.gm.textMoney.text = Data.data.list基础信息[0].Money + "";

            Data.data.list装备[当前索引].级别 += 1;
            list级别[当前索引].text = Data.data.list装备[当前索引].级别 + "";

            // The order matters. The level check may close the panel at 100, the cost checks
            // refresh the labels for the next level, and only then is the stat recomputed with the
            // new level. For example, going from level 9 to 10 raises the next cost from 10 gold
            // and 1 star to 20 gold and 2 stars.
            升级检测();
            金币升级消耗检测();
            星星升级消耗检测();
            属性更新();
            AudioManager.am.audio升级.Play();
        }
    }

    void OnButton消耗星星()
    {
        //如果是重铸
        if (重铸还是升级 == "重铸" && Data.data.list基础信息[0].Star >= 1)
        {
            Data.data.list基础信息[0].Star -= 1;//减星星
            GameManager.gm.textStar.text = Data.data.list基础信息[0].Star + "";
            // Star reforging rolls 1 to 100: 1–50 gives white (50%), 51–90 blue (40%), 91–99
            // purple (9%) and 100 gold (1%).
            int random = Random.Range(1, 101);

            if (0 < random && random <= 50)//重铸出白装
            {
                Data.data.list装备[当前索引].品质 = 0;
                list品质[当前索引].sprite = listSprite_装备[0];
            }
            if (50 < random && random <= 90)//重铸出蓝装
            {
                Data.data.list装备[当前索引].品质 = 1;
                list品质[当前索引].sprite = listSprite_装备[1];
            }
            if (90 < random && random <= 99)//重铸出紫装
            {
                Data.data.list装备[当前索引].品质 = 2;
                list品质[当前索引].sprite = listSprite_装备[2];
            }
            if (random == 100)//重铸出金装
            {
                Data.data.list装备[当前索引].品质 = 3;
                list品质[当前索引].sprite = listSprite_装备[3];
            }

            // If the roll gave gold quality, this hides the slot's reforge button and closes the
            // panel.
            品质检测();
            属性更新();
            AudioManager.am.audio打造.Play();
        }
        //如果是升级
        if (重铸还是升级 == "升级" && Data.data.list基础信息[0].Star >= 当前升级所需星星)
        {
            // Charges the stored star cost and raises the level exactly as a gold upgrade does.
            Data.data.list基础信息[0].Star -= 当前升级所需星星;//减星星
            GameManager.gm.textStar.text = Data.data.list基础信息[0].Star + "";

            Data.data.list装备[当前索引].级别 += 1;
            list级别[当前索引].text = Data.data.list装备[当前索引].级别 + "";

            升级检测();
            金币升级消耗检测();
            星星升级消耗检测();
            属性更新();
            AudioManager.am.audio升级.Play();
        }
    }
}
