/*
 * Runs an automatic fight between the player's demon and one monster, keeping the HUD, difficulty,
 * rewards, level-ups and stage progress in step with the shared Data.data lists. Start wires the
 * buttons and the leaderboard toggle, then initializes appearance, basic info, player stats and
 * the monster from the saved level. While isGame is set, Update activates an attack object each
 * time isPlayer or isEnemy is raised, then runs round settlement and the level-up check every
 * frame. 魔王攻击结算 and 怪物攻击结算 are public; they apply single hits to the HP fields that settlement
 * then inspects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager gm;

    public 挑战Panel panel挑战;
    public 排行榜Panel panel排行榜;

    [Header("控件")]
    public Text textName;
    public Text textMoney;
    public Text textStar;
    public Text text当前经验值;
    public Text text所需经验值;
    public Text text等级;

    public Text textPlayerHp;
    public Text textPlayerHp_Max;
    public Text textPlayerAt;
    public Text textPlayerDf;

    [Header("大魔王")]
    public GameObject go魔王攻击;

    public Image iamgeBody;
    public Image image角;
    public Image image尾巴;

    int body;
    int 角;
    int 尾巴;

    /// <summary>
    /// Max HP is derived as 最大生命值 × 等级 plus equipment slots 2 and 3; current HP is refilled to it
    /// after every fight and on start or pause.
    /// </summary>
    public int playerHp_最大;
    public int playerHp_当前;
    /// <summary>
    /// Attack is 攻击力 × 等级 plus equipment slots 0 and 1; defense is 防御力 × 等级 plus slots 4 and 5.
    /// </summary>
    int playerAt;
    int playerDf;


    [Header("Enemy")]
    public GameObject go怪物攻击;

    /// <summary>
    /// All code here reads only element 0, with base stats 300/60/30; difficulty changes rescale
    /// from that entry instead of replacing it.
    /// </summary>
    public List<Data怪物> list怪物数据 = new List<Data怪物>();


    public Text textEnemyType;
    public Text textEnemyName;
    public Text textEnemyHp;
    public Text textEnemyAt;
    public Text textEnemyDf;


    /// <summary>
    /// Recomputed as 等级 × base stat × factor, truncated to int: 0.1 for normal, 0.4 for 凶残, 0.8 for
    /// 精英. At level 5 on normal: Hp 5×300×0.1 = 150, At 30, Df 15.
    /// </summary>
    public int enemyHp_最大;
    public int enemyHp_当前;
    public int 当前EnemyAt;
    public int 当前EnemyDf;

    [Header("开战和暂停")]
    public Button button开战;
    public Button button暂停;

    [Header("难度选择")]
    public Button button普通怪;
    public Button button凶残怪;
    public Button button精英怪;

    [Header("游戏逻辑")]
    public bool isGame;
    public bool is挑战;
    public bool isPlayer;
    public bool isEnemy;
    public bool is连击;

    /// <summary>
    /// This also selects the experience (1/2/3) and star chance, while 金币奖励系数 multiplies gold by 1,
    /// 2 or 3.
    /// </summary>
    string 当前是什么怪;  //用于计算当前关卡的奖励系数 - 默认普通怪
    int 金币奖励系数;

    [Header("战斗力")]
    public Text text战斗力;




    [Header("开启广告")]
    public Button button开启广告;

    /// <summary>
    /// One title object per stage; after clearing stage k, the title at index k is shown and the
    /// one at k − 1 is hidden.
    /// </summary>
    public List<GameObject> list动态称号 = new List<GameObject>();


    [Header("受伤+奖励")]
    public Transform transform魔王受伤位置;
    public Transform transform敌人受伤位置;
    public GameObject item伤害;

    public Transform transform魔王奖励位置;
    public GameObject item奖励;

    public List<Sprite> listBody = new List<Sprite>();
    public List<Sprite> list角 = new List<Sprite>();
    public List<Sprite> list尾巴 = new List<Sprite>();


    [Header("排行榜")]
    public Toggle toggle排行榜;



    void Awake()
    {
        if (gm == null)
        {
            gm = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Normal difficulty is the default, matching multiplier 1 and the green label. The init calls
    /// at the end index Data.data lists at [0], so those lists must be filled before Start runs.
    /// </summary>
    void Start()
    {
        isPlayer = true;

        // Each difficulty button needs a child named "Text" with a Text component; green marks the
        // chosen difficulty and white the others.
        button普通怪.transform.Find("Text").GetComponent<Text>().color = Color.green;

        button暂停.gameObject.SetActive(false);

        当前是什么怪 = "普通怪";
        金币奖励系数 = 1;

        button开战.onClick.AddListener(() =>
        {
            OnButton开战暂停("开战");
        });

        button暂停.onClick.AddListener(() =>
        {
            OnButton开战暂停("暂停");
        });

        button普通怪.onClick.AddListener(() =>
        {
            OnButton难度选择("普通怪");
        });
        button凶残怪.onClick.AddListener(() =>
        {
            OnButton难度选择("凶残怪");
        });
        button精英怪.onClick.AddListener(() =>
        {
            OnButton难度选择("精英怪");
        });

        toggle排行榜.onValueChanged.AddListener(OnToggle排行榜);

        初始化主角外观();
        初始化基础信息();
        初始化主角属性();
        初始化怪物数据();
    }

    void Update()
    {





        if (isGame)
        {

            // isPlayer starts true in Start and is lowered here, so each raise activates the
            // attack object only once.
            if (isPlayer)
            {
                isPlayer = false;

                // Random.Range with ints excludes the top bound, giving 1..100, so 嗜血连环 works as a
                // percent chance: with 25, rolls 1–25 succeed.
                if (UnityEngine.Random.Range(1, 101) <= Data.data.list技能[0].嗜血连环)
                {
                    is连击 = true;
                }
                go魔王攻击.SetActive(true);
            }

            if (isEnemy)
            {
                isEnemy = false;
                go怪物攻击.SetActive(true);
            }

            // These run every frame while fighting, not only after hits; each does nothing until
            // HP reaches 0 or experience reaches 100.
            回合结算逻辑();
            魔王升级换装();
        }

        // The A key wipes all PlayerPrefs, including the volume that AudioManager saves.
        if (Input.GetKeyDown(KeyCode.A))
        {
            PlayerPrefs.DeleteAll();
            Debug.Log("GameManager_PlayerPrefs已全部清空");
        }


    }

    //初始化基础信息:第一次游戏
    #region 
    void 初始化基础信息()
    {
        textName.text = Data.data.list基础信息[0].Name;
        textMoney.text = "" + Data.data.list基础信息[0].Money;
        textStar.text = "" + Data.data.list基础信息[0].Star;
    }
    #endregion

    //初始化主角的外观
    void 初始化主角外观()
    {
        // The body sprite index is the level itself, while horn and tail cycle through level % 5.
        // Any index past the end of its list is clamped to the last element, e.g. level 12 with 10
        // bodies gives body 9 and horn/tail 2.
        int body_index = Data.data.list属性[0].等级;
        int 角_index = Data.data.list属性[0].等级 % 5;
        int 尾巴_index = Data.data.list属性[0].等级 % 5;

        if (body_index > listBody.Count - 1)
        {
            body_index = listBody.Count - 1;
        }
        if (角_index > list角.Count - 1)
        {
            角_index = list角.Count - 1;
        }
        if (尾巴_index > list尾巴.Count - 1)
        {
            尾巴_index = list尾巴.Count - 1;
        }

        iamgeBody.sprite = listBody[body_index];
        image角.sprite = list角[角_index];
        image尾巴.sprite = list尾巴[尾巴_index];
    }


    /// <summary>
    /// 当前关卡 is advanced after each challenge win, so the title at 当前关卡 − 1 belongs to the last
    /// cleared stage. The stage number stops at 9, so once stage 9 is cleared its own title at
    /// index 9 is also shown.
    /// </summary>
    public void 初始化动态称号()
    {
        if (Data.data.list基础信息[0].当前关卡 != 0)
        {
            list动态称号[Data.data.list基础信息[0].当前关卡 - 1].SetActive(true);
        }

        if (Data.data.list基础信息[0].当前关卡 == 9 && Data.data.list挑战[9].是否过关)
        {
            list动态称号[Data.data.list基础信息[0].当前关卡].SetActive(true);
        }
    }


    void 初始化主角属性()
    {
        // For example, 最大生命值 10 at level 3 with slots 2 and 3 worth 5 and 7 gives 30 + 12 = 42.
        playerHp_最大 = Data.data.list属性[0].最大生命值 * Data.data.list属性[0].等级 + Data.data.list装备[2].属性 + Data.data.list装备[3].属性;
        playerHp_当前 = playerHp_最大;
        textPlayerHp_Max.text = "" + playerHp_最大;
        textPlayerHp.text = "" + playerHp_当前;

        playerAt = Data.data.list属性[0].攻击力 * Data.data.list属性[0].等级 + Data.data.list装备[0].属性 + Data.data.list装备[1].属性;
        textPlayerAt.text = "" + playerAt;

        playerDf = Data.data.list属性[0].防御力 * Data.data.list属性[0].等级 + Data.data.list装备[4].属性 + Data.data.list装备[5].属性;
        textPlayerDf.text = "" + playerDf;

        text当前经验值.text = "" + Data.data.list属性[0].经验值;
        // The fixed 100 matches the threshold checked in 魔王升级换装.
        text所需经验值.text = "" + 100;
        text等级.text = "" + Data.data.list属性[0].等级;

        // Shows the stored value; it is only recomputed when a stat is updated.
        text战斗力.text = "" + Data.data.list属性[0].战斗力;
    }

    /*属性+技能 = 战斗力*/
    public void 战斗力计算()
    {
        // Power is max HP + attack + defense plus skill levels weighted 60, 120 and 240. For
        // example, 100 + 20 + 10 with skills 1, 0, 2 gives 130 + 60 + 480 = 670. The result is
        // stored back into Data, where the leaderboard toggle reads it.
        int power1 = playerHp_最大 + playerAt + playerDf;
        int power2 = Data.data.list技能[0].生命恢复 * 60 + Data.data.list技能[0].破血狂攻 * 120 + Data.data.list技能[0].嗜血连环 * 240;
        Data.data.list属性[0].战斗力 = power1 + power2;
        text战斗力.text = "" + (power1 + power2);
    }



    /// <summary>
    /// These three methods each recompute one stat from level and equipment, then refresh power;
    /// current HP is left as it is.
    /// </summary>
    public void 更新生命值()
    {
        playerHp_最大 = Data.data.list属性[0].最大生命值 * Data.data.list属性[0].等级 + Data.data.list装备[2].属性 + Data.data.list装备[3].属性;
        textPlayerHp_Max.text = "" + playerHp_最大;
        战斗力计算();
    }


    public void 更新攻击力()
    {
        playerAt = Data.data.list属性[0].攻击力 * Data.data.list属性[0].等级 + Data.data.list装备[0].属性 + Data.data.list装备[1].属性;
        textPlayerAt.text = "" + playerAt;
        战斗力计算();
    }


    public void 更新防御力()
    {
        playerDf = Data.data.list属性[0].防御力 * Data.data.list属性[0].等级 + Data.data.list装备[4].属性 + Data.data.list装备[5].属性;
        textPlayerDf.text = "" + playerDf;
        战斗力计算();
    }


    #region 初始化怪物数据
    /// <summary>
    /// Names the monster after the challenger of the current stage and applies the normal 0.1
    /// factor. Everything else reads index 0, and this runs once, from Start.
    /// </summary>
    void 初始化怪物数据()
    {
        string 敌人名字 = Data.data.list挑战[Data.data.list基础信息[0].当前关卡].挑战者;
        list怪物数据.Add(new Data怪物(敌人名字, 300, 60, 30, "普通"));

        enemyHp_最大 = (int)(Data.data.list属性[0].等级 * list怪物数据[0].Hp * 0.1f);
        当前EnemyAt = (int)(Data.data.list属性[0].等级 * list怪物数据[0].At * 0.1f);
        当前EnemyDf = (int)(Data.data.list属性[0].等级 * list怪物数据[0].Df * 0.1f);
        enemyHp_当前 = enemyHp_最大;

        textEnemyType.text = list怪物数据[0].Type;
        textEnemyName.text = list怪物数据[0].Name;
        textEnemyHp.text = "生命:" + enemyHp_最大;
        textEnemyAt.text = "攻击:" + 当前EnemyAt;
        textEnemyDf.text = "防御:" + 当前EnemyDf;
    }
    #endregion


    #region 开战+暂停+设置

    /// <summary>
    /// Both start and pause refill both sides' HP, so a paused fight restarts from full health
    /// instead of resuming.
    /// </summary>
    void OnButton开战暂停(string type)
    {
        if (type == "开战")
        {
            isGame = true;

            button开战.gameObject.SetActive(false);
            button暂停.gameObject.SetActive(true);
        }
        if (type == "暂停")
        {
            isGame = false;

            button开战.gameObject.SetActive(true);
            button暂停.gameObject.SetActive(false);
        }

        //无论是点击暂停或者开启都初始化魔王和怪物当前状态

        //魔王
        playerHp_当前 = playerHp_最大;
        textPlayerHp.text = "" + playerHp_最大;

        //怪物
        enemyHp_当前 = enemyHp_最大;
        textEnemyHp.text = "生命:" + enemyHp_最大;


        AudioManager.am.audio常规按键音.Play();
    }


    /// <summary>
    /// The three branches differ only in the stat factor (0.1/0.4/0.8) and the gold multiplier
    /// (1/2/3).
    /// </summary>
    void OnButton难度选择(string 难度选择)
    {
        当前是什么怪 = 难度选择;

        if (难度选择 == "普通怪")
        {

            金币奖励系数 = 1;
            enemyHp_最大 = (int)(Data.data.list属性[0].等级 * list怪物数据[0].Hp * 0.1f);
            当前EnemyAt = (int)(Data.data.list属性[0].等级 * list怪物数据[0].At * 0.1f);
            当前EnemyDf = (int)(Data.data.list属性[0].等级 * list怪物数据[0].Df * 0.1f);
            list怪物数据[0].Type = "普通";


            button普通怪.transform.Find("Text").GetComponent<Text>().color = Color.green;
            button凶残怪.transform.Find("Text").GetComponent<Text>().color = Color.white;
            button精英怪.transform.Find("Text").GetComponent<Text>().color = Color.white;
        }
        if (难度选择 == "凶残怪")
        {
            金币奖励系数 = 2;
            enemyHp_最大 = (int)(Data.data.list属性[0].等级 * list怪物数据[0].Hp * 0.4f);
            当前EnemyAt = (int)(Data.data.list属性[0].等级 * list怪物数据[0].At * 0.4f);
            当前EnemyDf = (int)(Data.data.list属性[0].等级 * list怪物数据[0].Df * 0.4f);
            list怪物数据[0].Type = "凶残";


            button普通怪.transform.Find("Text").GetComponent<Text>().color = Color.white;
            button凶残怪.transform.Find("Text").GetComponent<Text>().color = Color.green;
            button精英怪.transform.Find("Text").GetComponent<Text>().color = Color.white;

        }
        if (难度选择 == "精英怪")
        {
            金币奖励系数 = 3;
            enemyHp_最大 = (int)(Data.data.list属性[0].等级 * list怪物数据[0].Hp * 0.8f);
            当前EnemyAt = (int)(Data.data.list属性[0].等级 * list怪物数据[0].At * 0.8f);
            当前EnemyDf = (int)(Data.data.list属性[0].等级 * list怪物数据[0].Df * 0.8f);
            list怪物数据[0].Type = "精英";


            button普通怪.transform.Find("Text").GetComponent<Text>().color = Color.white;
            button凶残怪.transform.Find("Text").GetComponent<Text>().color = Color.white;
            button精英怪.transform.Find("Text").GetComponent<Text>().color = Color.green;
        }

        enemyHp_当前 = enemyHp_最大;
        textEnemyType.text = list怪物数据[0].Type;
        textEnemyHp.text = "生命:" + enemyHp_最大;
        textEnemyAt.text = "攻击:" + 当前EnemyAt;
        textEnemyDf.text = "防御:" + 当前EnemyDf;

        playerHp_当前 = playerHp_最大;
        textPlayerHp.text = "" + playerHp_最大;

        // Any difficulty choice stops the fight and clears is挑战, so switching mid-challenge ends
        // it without a stage being counted.
        isGame = false;
        button开战.gameObject.SetActive(true);
        button暂停.gameObject.SetActive(false);

        is挑战 = false;

        AudioManager.am.audio常规按键音.Play();
    }

    #endregion



    #region 攻击+胜负逻辑结算

    /// <summary>
    /// Each player hit first heals 生命恢复 × 5, capped at max HP. A normal hit deals attack − enemy
    /// defense; a crit deals 2 × attack − defense; both are floored at 0. With attack 50 and
    /// defense 30: normal 20, crit 70. Any other type only heals.
    /// </summary>
    public void 魔王攻击结算(string type)
    {
        playerHp_当前 += Data.data.list技能[0].生命恢复 * 5;

        if (playerHp_当前 >= playerHp_最大)
        {
            playerHp_当前 = playerHp_最大;
        }

        textPlayerHp.text = "" + playerHp_当前;


        // The floating-text prefab is parented under the marker so it appears at that position.
        GameObject go回血 = Instantiate<GameObject>(item伤害, transform魔王受伤位置);
        go回血.GetComponent<Text>().color = Color.green;
        go回血.GetComponent<Text>().text = "回血+" + Data.data.list技能[0].生命恢复 * 5;


        if (type == "普攻")
        {
            int 普攻伤害 = playerAt - 当前EnemyDf;
            if (普攻伤害 <= 0)
            {
                普攻伤害 = 0;
            }
            enemyHp_当前 -= 普攻伤害;

            GameObject 伤害 = Instantiate<GameObject>(item伤害, transform敌人受伤位置);
            伤害.GetComponent<Text>().text = "受伤-" + 普攻伤害;
        }

        if (type == "暴击")
        {
            int 暴击伤害 = playerAt * 2 - 当前EnemyDf;
            if (暴击伤害 <= 0)
            {
                暴击伤害 = 0;
            }
            enemyHp_当前 -= 暴击伤害;

            GameObject 爆击伤害 = Instantiate<GameObject>(item伤害, transform敌人受伤位置);
            爆击伤害.GetComponent<Text>().text = "爆击-" + 暴击伤害;
        }

        textEnemyHp.text = "生命:" + enemyHp_当前;
    }


    /// <summary>
    /// Damage is enemy attack − player defense, floored at 0. HP may go below 0 here; 回合结算逻辑
    /// detects this on the next Update.
    /// </summary>
    public void 怪物攻击结算()
    {
        int 受到伤害 = 当前EnemyAt - playerDf;
        if (受到伤害 <= 0)
        {
            受到伤害 = 0;
        }

        playerHp_当前 -= 受到伤害;
        textPlayerHp.text = "" + playerHp_当前;

        GameObject 伤害 = Instantiate<GameObject>(item伤害, transform魔王受伤位置);
        伤害.GetComponent<Text>().text = "受伤-" + 受到伤害;

    }


    /// <summary>
    /// The win check runs first and refills player HP, so a win and a loss cannot both settle in
    /// the same call.
    /// </summary>
    void 回合结算逻辑()
    {
        /*1.赢了*/
        if (enemyHp_当前 <= 0)
        {
            enemyHp_当前 = enemyHp_最大; //满血

            // Experience stops accruing at level 100; the gain is 1, 2 or 3 depending on
            // difficulty.
            if (Data.data.list属性[0].等级 < 100)
            {
                /*经验系数*/
                Data.data.list属性[0].经验值 += 魔王经验结算();
                text当前经验值.text = "" + Data.data.list属性[0].经验值;
            }

            // Rewards use the current difficulty; a won challenge resets it to normal further
            // below.
            int 星星 = 星星奖励();
            Data.data.list基础信息[0].Money += 金币奖励();
            Data.data.list基础信息[0].Star += 星星;

            textMoney.text = "" + Data.data.list基础信息[0].Money;
            textStar.text = "" + Data.data.list基础信息[0].Star;

            //飘字
            StartCoroutine(奖励飘字(星星));

            /*状态*/
            playerHp_当前 = playerHp_最大;
            textPlayerHp.text = "" + playerHp_最大;

            textEnemyHp.text = "生命:" + enemyHp_最大;


            // A challenge win marks the stage cleared, moves on to the next challenger and resets
            // to normal difficulty.
            if (is挑战)
            {
                is挑战 = false;

                int 关卡 = Data.data.list基础信息[0].当前关卡;



                // Stage 0 has no earlier title to hide.
                if (关卡 == 0)
                {
                    list动态称号[关卡].SetActive(true);
                }
                else
                {
                    list动态称号[关卡 - 1].SetActive(false);
                    list动态称号[关卡].SetActive(true);
                }



                Data.data.list挑战[关卡].是否过关 = true;


                // The stage number stops at 9, so after stage 9 the enemy remains that stage's
                // challenger.
                if (Data.data.list基础信息[0].当前关卡 < 9)
                {
                    Data.data.list基础信息[0].当前关卡++;
                }

                /*更新有关- 挑战面板 - 信息里面的当前挑战者 - 生命防御是1倍等级*/
                panel挑战.更新关卡();


                /*怪物*/
                list怪物数据[0].Name = Data.data.list挑战[Data.data.list基础信息[0].当前关卡].挑战者;
                textEnemyName.text = list怪物数据[0].Name;

                当前是什么怪 = "普通怪";
                金币奖励系数 = 1;
                enemyHp_最大 = (int)(Data.data.list属性[0].等级 * list怪物数据[0].Hp * 0.1f);
                当前EnemyAt = (int)(Data.data.list属性[0].等级 * list怪物数据[0].At * 0.1f);
                当前EnemyDf = (int)(Data.data.list属性[0].等级 * list怪物数据[0].Df * 0.1f);
                list怪物数据[0].Type = "普通";

                enemyHp_当前 = enemyHp_最大;


                textEnemyType.text = list怪物数据[0].Type;

                textEnemyHp.text = "生命:" + enemyHp_当前;
                textEnemyAt.text = "攻击:" + 当前EnemyAt;
                textEnemyDf.text = "防御:" + 当前EnemyDf;


                //难度选择
                button普通怪.transform.Find("Text").GetComponent<Text>().color = Color.green;
                button凶残怪.transform.Find("Text").GetComponent<Text>().color = Color.white;
                button精英怪.transform.Find("Text").GetComponent<Text>().color = Color.white;


                // Once the last stage is cleared, its challenge button is disabled and the fight
                // stops.
                if (Data.data.list挑战[9].是否过关)
                {

                    panel挑战.list挑战[9].transform.Find("挑战Button").GetComponent<Button>().interactable = false;

                    isGame = false;
                    button开战.gameObject.SetActive(true);
                    button暂停.gameObject.SetActive(false);



                    Debug.Log("弹出胜利面板");
                }
            }
        }

        /*2.输了*/
        if (playerHp_当前 <= 0)
        {

            // Above level 30, a loss costs 1 gold and 1 star, each clamped at 0.
            if (Data.data.list属性[0].等级 > 30)
            {
                /*扣除奖励+飘字*/
                Data.data.list基础信息[0].Money -= 1;
                Data.data.list基础信息[0].Star -= 1;

                if (Data.data.list基础信息[0].Money <= 0)
                {
                    Data.data.list基础信息[0].Money = 0;
                }

                if (Data.data.list基础信息[0].Star <= 0)
                {
                    Data.data.list基础信息[0].Star = 0;
                }

                textMoney.text = "" + Data.data.list基础信息[0].Money;
                textStar.text = "" + Data.data.list基础信息[0].Star;

                //飘字
                StartCoroutine(失去奖励飘字());
            }



            /*状态*/
            当前是什么怪 = "普通怪";
            // A loss always drops back to normal difficulty, refills both sides and stops the
            // fight.
            金币奖励系数 = 1;
            enemyHp_最大 = (int)(Data.data.list属性[0].等级 * list怪物数据[0].Hp * 0.1f);
            当前EnemyAt = (int)(Data.data.list属性[0].等级 * list怪物数据[0].At * 0.1f);
            当前EnemyDf = (int)(Data.data.list属性[0].等级 * list怪物数据[0].Df * 0.1f);
            list怪物数据[0].Type = "普通";

            enemyHp_当前 = enemyHp_最大;
            textEnemyType.text = list怪物数据[0].Type;
            textEnemyHp.text = "生命:" + enemyHp_当前;
            textEnemyAt.text = "攻击:" + 当前EnemyAt;
            textEnemyDf.text = "防御:" + 当前EnemyDf;

            //难度选择
            button普通怪.transform.Find("Text").GetComponent<Text>().color = Color.green;
            button凶残怪.transform.Find("Text").GetComponent<Text>().color = Color.white;
            button精英怪.transform.Find("Text").GetComponent<Text>().color = Color.white;


            playerHp_当前 = playerHp_最大;
            textPlayerHp.text = "" + playerHp_最大;

            textEnemyHp.text = "生命:" + enemyHp_最大;


            isGame = false;
            button开战.gameObject.SetActive(true);
            button暂停.gameObject.SetActive(false);


            // Because is挑战 is cleared, a lost challenge leaves the stage number unchanged.
            if (is挑战)
            {
                is挑战 = false;
            }
        }
    }

    #endregion
    #region 奖励的计算+飘字
    /// <summary>
    /// Gold is the level's band of ten (1–10 → 1, 11–20 → 2, … 91–100 → 10) times the multiplier.
    /// Level 35 on 精英 gives 4 × 3 = 12; levels at or below 10 fall in the first band, and levels
    /// above 100 give 0.
    /// </summary>
    int 金币奖励()
    {
        int 等级 = Data.data.list属性[0].等级;
        int 金币 = 0;

        if (等级 <= 10)
        {
            金币 = 金币奖励系数;
        }
        if (等级 > 10 && 等级 <= 20)
        {
            金币 = 2 * 金币奖励系数;
        }
        if (等级 > 20 && 等级 <= 30)
        {
            金币 = 3 * 金币奖励系数;
        }
        if (等级 > 30 && 等级 <= 40)
        {
            金币 = 4 * 金币奖励系数;
        }
        if (等级 > 40 && 等级 <= 50)
        {
            金币 = 5 * 金币奖励系数;
        }
        if (等级 > 50 && 等级 <= 60)
        {
            金币 = 6 * 金币奖励系数;
        }
        if (等级 > 60 && 等级 <= 70)
        {
            金币 = 7 * 金币奖励系数;
        }
        if (等级 > 70 && 等级 <= 80)
        {
            金币 = 8 * 金币奖励系数;
        }
        if (等级 > 80 && 等级 <= 90)
        {
            金币 = 9 * 金币奖励系数;
        }
        if (等级 > 90 && 等级 <= 100)
        {
            金币 = 10 * 金币奖励系数;
        }

        return 金币;
    }

    /// <summary>
    /// Random.Range(0, 100) yields 0..99, so 凶残 gives a star 10% of the time and 精英 30%; normal
    /// never does.
    /// </summary>
    int 星星奖励()
    {
        int 星星 = 0;

        if (当前是什么怪 == "凶残怪" && UnityEngine.Random.Range(0, 100) < 10)
        {
            星星 = 1;
        }

        if (当前是什么怪 == "精英怪" && UnityEngine.Random.Range(0, 100) < 30)
        {
            星星 = 1;
        }

        return 星星;
    }

    /// <summary>
    /// Returns 1, 2 or 3 by difficulty, or 0 for any other string.
    /// </summary>
    int 魔王经验结算()
    {
        int 经验系数 = 0;

        if (当前是什么怪 == "普通怪")
        {
            经验系数 = 1;
        }

        if (当前是什么怪 == "凶残怪")
        {
            经验系数 = 2;
        }

        if (当前是什么怪 == "精英怪")
        {
            经验系数 = 3;
        }

        return 经验系数;
    }

    /// <summary>
    /// Shows up to three floating labels 0.2 s apart. The star count is passed in because 星星奖励 is
    /// random, and a second roll could differ from what was actually added.
    /// </summary>
    IEnumerator 奖励飘字(int 星星)
    {
        GameObject go金币 = Instantiate<GameObject>(item奖励, transform魔王奖励位置);
        // This calls the gold and experience functions again rather than reusing the values added.
        go金币.GetComponent<Text>().text = "金币+" + 金币奖励();

        yield return new WaitForSeconds(0.2f);

        GameObject go经验 = Instantiate<GameObject>(item奖励, transform魔王奖励位置);
        go经验.GetComponent<Text>().text = "经验+" + 魔王经验结算();

        yield return new WaitForSeconds(0.2f);

        if (星星 != 0)
        {
            GameObject go星星 = Instantiate<GameObject>(item奖励, transform魔王奖励位置);
            go星星.GetComponent<Text>().text = "星星+" + 星星;
        }
    }

    /// <summary>
    /// Shows the two fixed −1 labels in red, 0.2 s apart.
    /// </summary>
    IEnumerator 失去奖励飘字()
    {
        GameObject go金币 = Instantiate<GameObject>(item奖励, transform魔王奖励位置);
        go金币.GetComponent<Text>().color = Color.red;
        go金币.GetComponent<Text>().text = "金币-" + 1;

        yield return new WaitForSeconds(0.2f);

        GameObject go星星 = Instantiate<GameObject>(item奖励, transform魔王奖励位置);
        go星星.GetComponent<Text>().color = Color.red;
        go星星.GetComponent<Text>().text = "星星-" + 1;
    }
    #endregion
    #region 魔王升级换装
    /// <summary>
    /// At 100 experience the level rises by one and experience resets to 1, so any excess over 100
    /// is dropped and at most one level is gained per frame. Sprites follow the same index and
    /// clamp rules as 初始化主角外观.
    /// </summary>
    void 魔王升级换装()
    {
        if (Data.data.list属性[0].经验值 >= 100)
        {
            Data.data.list属性[0].经验值 = 1;
            Data.data.list属性[0].等级++;
            text当前经验值.text = "" + Data.data.list属性[0].经验值;
            text等级.text = "" + Data.data.list属性[0].等级;



            int body_index = Data.data.list属性[0].等级;
            int 角_index = Data.data.list属性[0].等级 % 5;
            int 尾巴_index = Data.data.list属性[0].等级 % 5;

            if (body_index > listBody.Count - 1)
            {
                body_index = listBody.Count - 1;
            }
            if (角_index > list角.Count - 1)
            {
                角_index = list角.Count - 1;
            }
            if (尾巴_index > list尾巴.Count - 1)
            {
                尾巴_index = list尾巴.Count - 1;
            }

            iamgeBody.sprite = listBody[body_index];
            image角.sprite = list角[角_index];
            image尾巴.sprite = list尾巴[尾巴_index];


            //升级->生命值+攻击力+防御力
            更新生命值();
            更新攻击力();
            更新防御力();
        }
    }
    #endregion
    #region 排行榜的逻辑-Toggle的逻辑+给服务器发送消息
    /// <summary>
    /// Acts only when the toggle turns on: it refreshes the panel and sends "name|power" to the
    /// server. Power is the value stored by the last 战斗力计算 or load.
    /// </summary>
    void OnToggle排行榜(bool boo)
    {
        if (boo)
        {
            panel排行榜.刷新数据();

            string 名字 = Data.data.list基础信息[0].Name;
            int 战斗力 = Data.data.list属性[0].战斗力;

            SocketManager.单例.向服务器发送消息(名字 + "|" + 战斗力);
        }
    }
    #endregion
}
