/*
 * Builds one row for each challenge record and lets only the row at the player's current stage be
 * pressed. A press is turned into a boss fight set up in GameManager. Start fills the shared
 * list挑战 once. 更新关卡 later applies the same reveal rules to those same rows, so row i must keep
 * matching Data.data.list挑战[i]. A pressed row scales the row-0 monster stats by a wave count and
 * multiplier chosen for that challenge, refills the player's health and leaves the fight waiting
 * for the start button with the challenge flag set.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class 挑战Panel : MonoBehaviour
{
    /// <summary>
    /// Holds the rows in creation order. 更新关卡 indexes it with the data index, so its count must not
    /// fall below Data.data.list挑战.Count.
    /// </summary>
    public List<GameObject> list挑战 = new List<GameObject>();

    [Header("界面初始化")]
    public GameObject item挑战;
    public Transform transform挑战;

    void Start()
    {
        初始化界面();
    }

    void 初始化界面()
    {
        //实例化每一个挑战选项
        for (int i = 0; i < Data.data.list挑战.Count; i++)
        {
            GameObject go = Instantiate(item挑战, transform挑战);

            // Copies the loop counter so each listener keeps its own row number. Capturing i
            // itself would give every button the value i has after the loop ends.
            int index = i;
            //绑定按钮逻辑事件
            go.transform.Find("挑战Button").GetComponent<Button>().onClick.AddListener(delegate { OnButton挑战(index); });

            //绑定数据
            if (i == Data.data.list基础信息[0].当前关卡)
            {
                // Only the row whose index equals 当前关卡 is enabled and named. For example, with
                // 当前关卡 = 2, every other row shows "??????" and cannot be pressed. A 当前关卡 at or
                // past the row count leaves every button disabled.
                go.transform.Find("挑战Button").GetComponent<Button>().interactable = true;
                go.transform.Find("关卡").Find("Text").GetComponent<Text>().text = Data.data.list挑战[i].挑战者;
                go.transform.Find("称号").Find("Text").GetComponent<Text>().text = Data.data.list挑战[i].称号;
            }
            else
            {
                go.transform.Find("挑战Button").GetComponent<Button>().interactable = false;
                go.transform.Find("关卡").Find("Text").GetComponent<Text>().text = "??????";
                go.transform.Find("称号").Find("Text").GetComponent<Text>().text = "??????";
            }

            //是否过关
            if (Data.data.list挑战[i].是否过关 == true)
            {
                // A cleared row gets its names back here, after the hidden-text branch has run, so
                // it shows them while its button stays disabled unless it is also the current
                // stage. Placed before that branch, this step would be overwritten.
                go.transform.Find("关卡").Find("Text").GetComponent<Text>().text = Data.data.list挑战[i].挑战者;
                go.transform.Find("称号").Find("Text").GetComponent<Text>().text = Data.data.list挑战[i].称号;
            }

            list挑战.Add(go);
        }
    }

    /// <summary>
    /// Reapplies the reveal rules of 初始化界面 to the existing rows without adding rows or listeners,
    /// so it can run again whenever 当前关卡 or a 是否过关 flag changes.
    /// </summary>
    public void 更新关卡()
    {
        for (int i = 0; i < Data.data.list挑战.Count; i++)
        {
            if (i == Data.data.list基础信息[0].当前关卡)
            {
                list挑战[i].transform.Find("挑战Button").GetComponent<Button>().interactable = true;
                list挑战[i].transform.Find("关卡").Find("Text").GetComponent<Text>().text = Data.data.list挑战[i].挑战者;
                list挑战[i].transform.Find("称号").Find("Text").GetComponent<Text>().text = Data.data.list挑战[i].称号;
            }
            else
            {
                list挑战[i].transform.Find("挑战Button").GetComponent<Button>().interactable = false;
                list挑战[i].transform.Find("关卡").Find("Text").GetComponent<Text>().text = "??????";
                list挑战[i].transform.Find("称号").Find("Text").GetComponent<Text>().text = "??????";
            }

            //是否过关
            if (Data.data.list挑战[i].是否过关 == true)
            {
                list挑战[i].transform.Find("关卡").Find("Text").GetComponent<Text>().text = Data.data.list挑战[i].挑战者;
                list挑战[i].transform.Find("称号").Find("Text").GetComponent<Text>().text = Data.data.list挑战[i].称号;
            }
        }
    }

    void OnButton挑战(int index)
    {
        // These defaults stay in place for an index outside 0 to 9, which gives the boss zero
        // health, attack and defence and an empty name.
        float enemyHp_Mulit = 0;
        float enemyAtandDf_Mulit = 0;
        int waveIndex = 0;
        string name = "";

        //参数准备
        if (index == 0)
        {
            enemyHp_Mulit = 0.2f;
            enemyAtandDf_Mulit = 0.2f;
            waveIndex = 10;
            name = "呆狗瞪目";
        }
        if (index == 1)
        {
            enemyHp_Mulit = 0.4f;
            enemyAtandDf_Mulit = 0.4f;
            waveIndex = 20;
            name = "伏魔罗汉";
        }
        if (index == 2)
        {
            enemyHp_Mulit = 0.6f;
            enemyAtandDf_Mulit = 0.6f;
            waveIndex = 30;
            name = "八臂哪吒";
        }
        if (index == 3)
        {
            enemyHp_Mulit = 0.8f;
            enemyAtandDf_Mulit = 0.8f;
            waveIndex = 40;
            name = "二郎神君";
        }
        if (index == 4)
        {
            enemyHp_Mulit = 1.0f;
            enemyAtandDf_Mulit = 1.0f;
            waveIndex = 50;
            name = "太上老君";
        }
        if (index == 5)
        {
            // From index 5 on, only the health multiplier keeps rising. Attack and defence stay at
            // 1.0 times the wave count.
            enemyHp_Mulit = 2.0f;
            enemyAtandDf_Mulit = 1.0f;
            waveIndex = 60;
            name = "东皇太一";
        }
        if (index == 6)
        {
            enemyHp_Mulit = 3.0f;
            enemyAtandDf_Mulit = 1.0f;
            waveIndex = 70;
            name = "斗战圣佛";
        }
        if (index == 7)
        {
            enemyHp_Mulit = 4.0f;
            enemyAtandDf_Mulit = 1.0f;
            waveIndex = 80;
            name = "通天教主";
        }
        if (index == 8)
        {
            enemyHp_Mulit = 5.0f;
            enemyAtandDf_Mulit = 1.0f;
            waveIndex = 90;
            name = "元始天尊";
        }
        if (index == 9)
        {
            enemyHp_Mulit = 6.0f;
            enemyAtandDf_Mulit = 1.0f;
            waveIndex = 100;
            name = "如来佛祖";
        }

        //生成怪物
        GameManager.gm.enemyHp_最大 = (int)(waveIndex * GameManager.gm.list怪物数据[0].Hp * enemyHp_Mulit);
        // Max health is wave count × row-0 base Hp × multiplier, truncated to an int. For example,
        // index 5 with a base Hp of 10 gives 60 × 10 × 2.0 = 1200. Current health starts equal to
        // it.
        GameManager.gm.enemyHp_当前 = GameManager.gm.enemyHp_最大;
        GameManager.gm.当前EnemyAt = (int)(waveIndex * GameManager.gm.list怪物数据[0].At * enemyAtandDf_Mulit);
        GameManager.gm.当前EnemyDf = (int)(waveIndex * GameManager.gm.list怪物数据[0].Df * enemyAtandDf_Mulit);
        // Overwrites entry 0 of the monster data, so any later reader of that entry sees the type
        // BOSS and this challenge's name.
        GameManager.gm.list怪物数据[0].Type = "BOSS";
        GameManager.gm.list怪物数据[0].Name = name;
        
        GameManager.gm.textEnemyType.text = GameManager.gm.list怪物数据[0].Type;
        GameManager.gm.textEnemyName.text = GameManager.gm.list怪物数据[0].Name;
        GameManager.gm.textEnemyHp.text = "生命:" + GameManager.gm.enemyHp_最大;
        GameManager.gm.textEnemyAt.text = "攻击:" + GameManager.gm.当前EnemyAt;
        GameManager.gm.textEnemyDf.text = "防御:" + GameManager.gm.当前EnemyDf;

        // Refills the player's health before the fight, and the label shows the refilled value.
        GameManager.gm.playerHp_当前 = GameManager.gm.playerHp_最大;//挑战的时候玩家满血
        GameManager.gm.textPlayerHp.text = GameManager.gm.playerHp_最大 + "";

        // Leaves the battle stopped, with the start button shown, pause hidden and is挑战 set for
        // the coming fight.
        GameManager.gm.isGame = false;
        GameManager.gm.button开战.gameObject.SetActive(true);
        GameManager.gm.button暂停.gameObject.SetActive(false);
        GameManager.gm.is挑战 = true;

    }
}
