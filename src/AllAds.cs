/*
 * Sets up several ad networks and analytics once in Start, then offers show methods that other
 * scripts call through the static Instance. Start initializes AdMob, Unity Ads, Heyzap and Google
 * Analytics, creates a bottom smart banner, preloads an AdMob interstitial and Heyzap video and
 * rewarded ads, and shows the banner one second later. Some show methods request new ads right
 * after showing, so one is ready for the next call.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Heyzap;

public class AllAds : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance that runs Start; later instances leave it unchanged.
    /// </summary>
    public static AllAds Instance;

    // ID настоящих объявлений GoogleMobileAds.
    // Необходимо заменить эти идентификаторы на фактические идентификаторы вашего объявления.
    private const string MY_BANNERS_AD_UNIT_ID = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    private const string MY_INTERSTISIALS_AD_UNIT_ID = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

    public GoogleMobileAdBanner banner;

    private void Start()
    {
        if (Instance == null)
        {
            Instance = this;
        }
 
        SA_Singleton<AndroidAdMobController>.instance.Init(MY_BANNERS_AD_UNIT_ID);
       SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);

        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");


        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);


        SA_Singleton<AndroidGoogleAnalytics>.instance.SetTrackerID("YOUR_GA_TRACKER_ID");
        SA_Singleton<AndroidGoogleAnalytics>.instance.StartTracking();

        // banner is assigned only here, so ShowAdmobBanner and DestroyAdmobBanner need Start to
        // have run first.
        banner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
        SA_Singleton<AndroidAdMobController>.instance.StartInterstitialAd();

        SA_Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();

        HeyzappFetch();
        // Invoke finds the method by its name, so renaming ShowAdmobBanner would break this call.
        Invoke("ShowAdmobBanner", 1f);
    }

    // Unity Ads
    public void ShowUnityVideo()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        Debug.Log("Unity");
    }

    // Admob Video
    public void ShowAdmobIntersitial() // Show AdMob Ads
    {
        SA_Singleton<AndroidAdMobController>.Instance.ShowInterstitialAd();
        // Loads the next interstitial right after showing, so a later call has one ready.
        SA_Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();
        Debug.Log("Int");
    }

    // Admob Banner
    public void ShowAdmobBanner()
    {
        banner.Show();
        Debug.Log("Banner");
    }

    public void DestroyAdmobBanner()
    {
        // Only hides the banner, and banner stays assigned, so ShowAdmobBanner can show it again.
        banner.Hide();
        
    }

    // Heyzap Fetch
    public void HeyzappFetch()
    {
        HZVideoAd.Fetch();
        HZIncentivizedAd.Fetch();
    }

    // Heyzap Interstital
    public void ShowHeyzAppVideo()
    {
        if (HZInterstitialAd.IsAvailable())
        {
            HZInterstitialAd.Show();
        }

        // Refetches even when no interstitial was available.
        HeyzappFetch();
    }

    // Heyzap Video Rewards
    public void ShowHeyzAppRewardsVideo()
    {
        HZIncentivizedAd.Show();
    }

    // Google Analytics
    public void LogAnalytics()
    {
        SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Category", "Action", "label");
        SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Category", "Action", "label", 100, "screen", "main");
    }

    private void Update()
    {
    }
}
