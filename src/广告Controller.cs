/*
 * Wires the ad buttons to 广告Manager and grants stars as ad rewards. The static 广告 field keeps the
 * first instance, and later ones destroy themselves. Start hooks up the listeners and shows the ad
 * buttons when the 开启广告 PlayerPrefs key exists. It then applies a per-day cap of 10 rewarded
 * videos, using the day and 广告次数 keys. 激励视频奖励 and 插屏广告奖励 are public; they change
 * Data.data.list基础信息[0].Star and GameManager's star text, and nothing in this file calls them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class 广告Controller : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; any later instance destroys its GameObject, so this field points at
    /// the survivor.
    /// </summary>
    public static 广告Controller 广告;

    [Header("广告")]
    public Button button确认开启;
    public Button button插屏广告;
    public Button button激励视频;

    [Header("激励视频")]
    public GameObject go激励视频;
    public Button button确认_激励视频;

    [Header("插屏广告")]
    public GameObject go插屏广告;
    public Button button确认_插屏广告;

    /// <summary>
    /// Count of rewarded videos granted today. 激励视频限制 restores it from 广告次数 when the stored day
    /// matches; otherwise it stays 0.
    /// </summary>
    private int 激励视频次数;

    private void Awake()
    {
        if (广告 == null)
        {
            广告 = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    void Start()
    {
        button确认开启.onClick.AddListener(OnButton确认开启);
        button激励视频.onClick.AddListener(OnButton激励视频);
        button确认_激励视频.onClick.AddListener(OnButton确认_激励视频);
        button插屏广告.onClick.AddListener(OnButton插屏广告);
        button确认_插屏广告.onClick.AddListener(OnButton确认_插屏广告);

        // 初始化广告按钮 must run before 激励视频限制. If the order were reversed, the opt-in step would
        // re-show a video button that the daily cap had just hidden.
        初始化广告按钮();
        激励视频限制();
    }

    public void 激励视频奖励()
    {
        // Each rewarded video adds 20 stars. The count rises after the grant, so the 10th reward
        // is still paid before the button hides.
        Data.data.list基础信息[0].Star += 20;
        GameManager.gm.textStar.text = Data.data.list基础信息[0].Star + string.Empty;
        激励视频次数 += 1;
        if (激励视频次数 >= 10)
        {
            button激励视频.gameObject.SetActive(false);
        }
        // Saving the count lets 激励视频限制 restore it on the next start on the same day.
        PlayerPrefs.SetInt("广告次数", 激励视频次数);
        PlayerPrefs.Save();
    }
    public void 插屏广告奖励()
    {
        // The interstitial reward is 2 stars, with no count and no daily limit.
        Data.data.list基础信息[0].Star += 2;
        GameManager.gm.textStar.text = Data.data.list基础信息[0].Star + string.Empty;
    }

    /// <summary>
    /// 开启广告之后显示广告
    /// </summary>
    private void 初始化广告按钮()
    {
        if (PlayerPrefs.HasKey("开启广告"))
        {
            button确认开启.transform.Find("Text").GetComponent<Text>().text = "已经开启";
            button确认开启.interactable = false;
            button插屏广告.gameObject.SetActive(true);
            button激励视频.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 激励视频每天最多10次
    /// </summary>
    private void 激励视频限制()
    {
        // The date is stored as a day number. Any other day resets the count to 0 and shows the
        // button again once ads are opted into.
        if (PlayerPrefs.HasKey("day"))
        {
            int day = PlayerPrefs.GetInt("day");
            // The day number comes from local DateTime.Today, so it changes at local midnight. For
            // example, one day later it is one higher, which fails the equality test below.
            int 今日 = (DateTime.Today - DateTime.MinValue).Days;

            int 次数 = PlayerPrefs.GetInt("广告次数");
            if (day == 今日)
            {
                激励视频次数 = 次数;
                if (次数 >= 10)
                {
                    button激励视频.gameObject.SetActive(false);
                }
            }
            else
            {
                次数 = 0;
                PlayerPrefs.SetInt("广告次数", 次数);
                PlayerPrefs.SetInt("day", 今日);
                PlayerPrefs.Save();
                button激励视频.gameObject.SetActive(PlayerPrefs.HasKey("开启广告"));
            }
        }
        else
        {
            // On first run only the day is stored. 广告次数 is absent, and GetInt returns 0 for a
            // missing key, so the next read starts the count from zero.
            int 今日 = (DateTime.Today - DateTime.MinValue).Days;
            PlayerPrefs.SetInt("day", 今日);
            PlayerPrefs.Save();
        }
    }

    private void OnButton确认开启()
    {
        button确认开启.transform.Find("Text").GetComponent<Text>().text = "已经开启";
        button确认开启.interactable = false;
        button插屏广告.gameObject.SetActive(true);
        button激励视频.gameObject.SetActive(true);
        // The stored string is never read here; 初始化广告按钮 and 激励视频限制 only check HasKey("开启广告").
        PlayerPrefs.SetString("开启广告", "已经开启");
        PlayerPrefs.Save();
        //音效
        AudioManager.am.audio常规按键音.Play();
    }

    /// <summary>
    /// 点击激励视频之后显示
    /// </summary>
    private void OnButton激励视频()
    {
        // Opens the confirm dialog while the ad loads. The ad is shown only when button确认_激励视频 is
        // pressed.
        go激励视频.SetActive(true);
        //加载激励视频
        广告Manager.单例.LoadRewardAd();
        //音效
        AudioManager.am.audio常规按键音.Play();
    }
    private void OnButton确认_激励视频()
    {
        // No reward is granted in this method; stars are added only through 激励视频奖励.
        广告Manager.单例.ShowRewardAd();
        go激励视频.SetActive(false);
    }

    /// <summary>
    /// 点击插屏广告之后显示
    /// </summary>
    private void OnButton插屏广告()
    {
        go插屏广告.SetActive(true);
        //加载插屏广告
        广告Manager.单例.LoadExpressInterstitialAd();
        //音效
        AudioManager.am.audio常规按键音.Play();
    }
    private void OnButton确认_插屏广告()
    {
        广告Manager.单例.ShowExpressInterstitialAd();
        go插屏广告.SetActive(false);
    }
}
