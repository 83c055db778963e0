/*
 * Keeps one ad controller alive across scene loads and drives the Heyzap SDK through it. Start
 * initialises the SDK, prefetches interstitial, video and rewarded ads, registers the
 * rewarded-result listener and shows a bottom banner. The public Show methods then play an ad only
 * once it has loaded, and interstitials only while the saved AddsRemoved flag is 0.
 */
using UnityEngine.UI;
using UnityEngine;
using Heyzap;

public class AdsPlugin : MonoBehaviour
{

    private static AdsPlugin instance;

    public static AdsPlugin Instance

    {

        get { return instance; }

    }
    void Awake()
    {

        // Each Awake overwrites the shared reference, so Instance returns the most recently
        // awakened copy.
        instance = this;

        DontDestroyOnLoad(this);

    }

    static HZIncentivizedAd.AdDisplayListener av;


    /// <summary>
    /// The SDK calls this with the rewarded ad's state and tag; only the complete result logs a
    /// reward.
    /// </summary>
    HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag)
    {
        if (adState.Equals("incentivized_result_complete"))
        {
            Debug.Log("100 rewarded");
        }
        
        
        if (adState.Equals("incentivized_result_incomplete"))
        {
            
        }
        return;
    };

    void Start()    {
        
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
        HZInterstitialAd.Fetch();
        HZVideoAd.Fetch();
        HZIncentivizedAd.Fetch();
        HZIncentivizedAd.SetDisplayListener(listener);
        HZBannerAd.ShowWithOptions(new HZBannerShowOptions { Position = "bottom" });

    }

    public void TestMediation()
    {
        HeyzapAds.ShowMediationTestSuite();
    }

    public void ShowAd()
    {
        // A missing key reads as 0, so interstitials keep showing until something stores a nonzero
        // AddsRemoved.
        if (PlayerPrefs.GetInt("AddsRemoved") == 0)
        {
            HZInterstitialAd.Show();
        }
        
    }

    public void ShowRewarded()
    {
        if (HZIncentivizedAd.IsAvailable())
        {
            
            HZIncentivizedAd.Show();
        }
        else
        {
            Invoke("noAdsOff", 2);
            print("video not available");
        }

    }

    public void ShowVideoAd()
    {
        if (HZVideoAd.IsAvailable())
        {
            HZVideoAd.Show();
        }

    }

    public void noAdsOff()
    {
        


    }

    // Update is called once per frame
    void Update()
    {

    }



}
