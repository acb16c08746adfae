/*
 * Lets the player reroll three aptitudes, health, attack and defence, for 1 gold or 1 star per
 * roll. Each aptitude is a grade from 0 to 3 kept in Data.data.list资质[0]. The six buttons pass a
 * fixed key string to the two roll handlers. A handler stores that key and the rolled grade in two
 * private fields, and 属性更新 reads them to set the matching base stat in Data.data.list属性[0], swap
 * the grade image and ask GameManager to recompute that total. Reaching grade 3 hides both buttons
 * of that aptitude.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class 资质Panel : MonoBehaviour
{
    /// <summary>
    /// Grade images indexed directly by the stored grade, so the list needs at least four entries.
    /// </summary>
    public List<Sprite> listSprite_资质 = new List<Sprite>();
    [Header("控件")]
    public Image image生命资质;
    public Image image攻击资质, image防御资质;
    public Button button金币_生命, button金币_攻击, button金币_防御;
    public Button button星星_生命, button星星_攻击, button星星_防御;

    /// <summary>
    /// Key of the aptitude being rolled. It must match the strings bound in Start exactly, or 属性更新
    /// changes nothing.
    /// </summary>
    private string 当前点击的是哪个资质;
    /// <summary>
    /// Grade from the last roll, which 属性更新 uses to pick the image.
    /// </summary>
    private int 当前随机到的资质;

    private void Start()
    {
        // Each lambda passes a fixed key, so one handler serves all three aptitudes.
        button金币_生命.onClick.AddListener(delegate { OnButton金币洗练("生命资质"); });
        button金币_攻击.onClick.AddListener(delegate { OnButton金币洗练("攻击资质"); });
        button金币_防御.onClick.AddListener(delegate { OnButton金币洗练("防御资质"); });

        button星星_生命.onClick.AddListener(delegate { OnButton星星洗练("生命资质"); });
        button星星_攻击.onClick.AddListener(delegate { OnButton星星洗练("攻击资质"); });
        button星星_防御.onClick.AddListener(delegate { OnButton星星洗练("防御资质"); });


        // Uses the saved grades as sprite indexes so the images show the stored state before any
        // roll.
        image生命资质.sprite = listSprite_资质[Data.data.list资质[0].生命资质];
        image攻击资质.sprite = listSprite_资质[Data.data.list资质[0].攻击资质];
        image防御资质.sprite = listSprite_资质[Data.data.list资质[0].防御资质];

        资质级别检测();
    }

    /// <summary>
    /// Hides the parent of both buttons for any aptitude at grade 3. Nothing shows them again, and
    /// rolls need those buttons, so a grade-3 aptitude stays at 3.
    /// </summary>
    void 资质级别检测()
    {
        //如果对应资质已经为金色了 就禁用按钮
        if (Data.data.list资质[0].生命资质 == 3)
        {
            button金币_生命.transform.parent.gameObject.SetActive(false);
            button星星_生命.transform.parent.gameObject.SetActive(false);
        }
        if (Data.data.list资质[0].攻击资质 == 3)
        {
            button金币_攻击.transform.parent.gameObject.SetActive(false);
            button星星_攻击.transform.parent.gameObject.SetActive(false);
        }
        if (Data.data.list资质[0].防御资质 == 3)
        {
            button金币_防御.transform.parent.gameObject.SetActive(false);
            button星星_防御.transform.parent.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Sets a fixed base stat for each grade rather than adding to it. Health is 10/30/60/100,
    /// attack 2/6/12/20 and defence 1/3/6/10 for grades 0 to 3. For example, rolling attack from
    /// grade 2 to 1 sets 攻击力 from 12 to 6.
    /// </summary>
    void 属性更新()
    {
        if (当前点击的是哪个资质 == "生命资质")
        {
            if (Data.data.list资质[0].生命资质 == 0)
            {
                Data.data.list属性[0].最大生命值 = 10;
            }
            if (Data.data.list资质[0].生命资质 == 1)
            {
                Data.data.list属性[0].最大生命值 = 30;
            }
            if (Data.data.list资质[0].生命资质 == 2)
            {
                Data.data.list属性[0].最大生命值 = 60;
            }
            if (Data.data.list资质[0].生命资质 == 3)
            {
                Data.data.list属性[0].最大生命值 = 100;
            }

            // 当前随机到的资质 equals the grade just written, so the image matches the stored value.
            image生命资质.sprite = listSprite_资质[当前随机到的资质];
            GameManager.gm.更新生命值();
        }
        if (当前点击的是哪个资质 == "攻击资质")
        {
            if (Data.data.list资质[0].攻击资质 == 0)
            {
                Data.data.list属性[0].攻击力 = 2;
            }
            if (Data.data.list资质[0].攻击资质 == 1)
            {
                Data.data.list属性[0].攻击力 = 6;
            }
            if (Data.data.list资质[0].攻击资质 == 2)
            {
                Data.data.list属性[0].攻击力 = 12;
            }
            if (Data.data.list资质[0].攻击资质 == 3)
            {
                Data.data.list属性[0].攻击力 = 20;
            }

            image攻击资质.sprite = listSprite_资质[当前随机到的资质];
            GameManager.gm.更新攻击力();
        }
        if (当前点击的是哪个资质 == "防御资质")
        {
            if (Data.data.list资质[0].防御资质 == 0)
            {
                Data.data.list属性[0].防御力 = 1;
            }
            if (Data.data.list资质[0].防御资质 == 1)
            {
                Data.data.list属性[0].防御力 = 3;
            }
            if (Data.data.list资质[0].防御资质 == 2)
            {
                Data.data.list属性[0].防御力 = 6;
            }
            if (Data.data.list资质[0].防御资质 == 3)
            {
                Data.data.list属性[0].防御力 = 10;
            }

            image防御资质.sprite = listSprite_资质[当前随机到的资质];
            GameManager.gm.更新防御力();
        }
    }

    void OnButton金币洗练(string type资质)
    {
        // Without at least 1 gold the click does nothing. The key field is updated only once the
        // cost can be paid.
        if (Data.data.list基础信息[0].Money >= 1)
        {
            当前点击的是哪个资质 = type资质;

            Data.data.list基础信息[0].Money -= 1;//减钱
            GameManager.gm.textMoney.text = Data.data.list基础信息[0].Money + "";
            // random is 1 to 500 because the upper bound is excluded. 1–300 gives grade 0 and
            // 301–500 grade 1, so a gold roll can drop a grade-2 aptitude to 0 or 1 but never
            // reaches 2 or 3.
            int random = Random.Range(1, 501);

            if (0 < random && random <= 300)//洗练出白色
            {
                if (type资质 == "生命资质")
                {
                    Data.data.list资质[0].生命资质 = 0;
                }
                if (type资质 == "攻击资质")
                {
                    Data.data.list资质[0].攻击资质 = 0;
                }
                if (type资质 == "防御资质")
                {
                    Data.data.list资质[0].防御资质 = 0;
                }
                当前随机到的资质 = 0;
            }
            if (300 < random && random <= 500)//洗练出蓝色
            {
                if (type资质 == "生命资质")
                {
                    Data.data.list资质[0].生命资质 = 1;
                }
                if (type资质 == "攻击资质")
                {
                    Data.data.list资质[0].攻击资质 = 1;
                }
                if (type资质 == "防御资质")
                {
                    Data.data.list资质[0].防御资质 = 1;
                }
                当前随机到的资质 = 1;
            }

            // Hides buttons where the grade requires it, then applies the new base stat. The sound
            // plays whatever grade came out.
            资质级别检测();
            属性更新();
            AudioManager.am.audio升级.Play();
        }
    }

    void OnButton星星洗练(string type资质)
    {
        if (Data.data.list基础信息[0].Star >= 1)
        {
            当前点击的是哪个资质 = type资质;

            Data.data.list基础信息[0].Star -= 1;//减星星
            GameManager.gm.textStar.text = Data.data.list基础信息[0].Star + "";
            // Star rolls give 1–50 grade 0 (50%), 51–90 grade 1 (40%), 91–99 grade 2 (9%) and 100
            // grade 3 (1%).
            int random = Random.Range(1, 101);

            if (0 < random && random <= 50)//洗练出白色
            {
                if (type资质 == "生命资质")
                {
                    Data.data.list资质[0].生命资质 = 0;
                }
                if (type资质 == "攻击资质")
                {
                    Data.data.list资质[0].攻击资质 = 0;
                }
                if (type资质 == "防御资质")
                {
                    Data.data.list资质[0].防御资质 = 0;
                }
                当前随机到的资质 = 0;
            }
            if (50 < random && random <= 90)//洗练出蓝色
            {
                if (type资质 == "生命资质")
                {
                    Data.data.list资质[0].生命资质 = 1;
                }
                if (type资质 == "攻击资质")
                {
                    Data.data.list资质[0].攻击资质 = 1;
                }
                if (type资质 == "防御资质")
                {
                    Data.data.list资质[0].防御资质 = 1;
                }
                当前随机到的资质 = 1;
            }
            if (90 < random && random <= 99)//洗练出紫色
            {
                if (type资质 == "生命资质")
                {
                    Data.data.list资质[0].生命资质 = 2;
                }
                if (type资质 == "攻击资质")
                {
                    Data.data.list资质[0].攻击资质 = 2;
                }
                if (type资质 == "防御资质")
                {
                    Data.data.list资质[0].防御资质 = 2;
                }
                当前随机到的资质 = 2;
            }
            if (random == 100)//洗练出金色
            {
                if (type资质 == "生命资质")
                {
                    Data.data.list资质[0].生命资质 = 3;
                }
                if (type资质 == "攻击资质")
                {
                    Data.data.list资质[0].攻击资质 = 3;
                }
                if (type资质 == "防御资质")
                {
                    Data.data.list资质[0].防御资质 = 3;
                }
                当前随机到的资质 = 3;
            }

            // A grade-3 result hides both buttons of that aptitude here, which ends further rolls
            // on it.
            资质级别检测();
            属性更新();
            AudioManager.am.audio升级.Play();
        }
    }
}
