using Ads;
using UnityEngine;

/// <summary>
/// Loads and shows the reward video and the interstitial through the ad network; the rewards come from
/// the ad's own completion.
/// </summary>
public class 广告Manager : MonoBehaviour
{
    public static 广告Manager 单例;

    private Ad 激励视频 = new Ad("激励视频");
    private Ad 插屏广告 = new Ad("插屏广告");

    void Awake()
    {
        if (单例 == null)
        {
            单例 = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void LoadRewardAd()
    {
        激励视频.Load();
    }

    public void ShowRewardAd()
    {
        if (!激励视频.Show(广告Controller.广告.激励视频奖励))
        {
            Debug.Log("广告Manager_激励视频还没有加载");
        }
    }

    public void LoadExpressInterstitialAd()
    {
        插屏广告.Load();
    }

    public void ShowExpressInterstitialAd()
    {
        if (!插屏广告.Show(广告Controller.广告.插屏广告奖励))
        {
            Debug.Log("广告Manager_插屏广告还没有加载");
        }
    }
}
