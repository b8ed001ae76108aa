/*
 * Keeps one object alive across scenes as the bridge to the Brirevio SDK. Awake starts SDK init,
 * and the success callback sets initialized. Start then reads whether ads are enabled and either
 * shows a banner or turns off the reward buttons on "GameManager". Static helpers play
 * interstitial, banner and rewarded ads, and a finished rewarded video is routed to
 * AdRewardVideo.RewardedAdCompleted through a scene lookup.
 */
using com.brirevio.sdk;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BrireVio : MonoBehaviour
{
    bool initialized;
    bool adsEnabled;

    

    
    // Use this for initialization
    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        BrirevioSDK.GetInstance().Init(new IInitListener((UserInfo userInfo) =>
        {
            initialized = true;

        }, (string message) =>
        {
            Debug.Log(message);
        }));

    }

        void Start()
    {
        // If the init callback has not fired by the time Start runs, ads are not checked here and
        // HandleAds is never called from this path.
        if (initialized)
        {
            adsEnabled = BrirevioSDK.GetInstance().IsAdsEnabled();
            HandleAds();
        }
    }

    public void HandleAds()
    {
        if (adsEnabled)
        {
            BrirevioSDK.GetInstance().BannerAd();
        }
        else
        {
            Debug.Log("Ads is not enabled");
            GameObject.Find("GameManager").GetComponent<AdRewardVideo>().AdReady = false;
            GameObject.Find("GameManager").GetComponent<AdRewardVideo>().DisableAdVideo();
        }
    }

    // Ads

    public static void VideoAd()
    {
        BrirevioSDK.GetInstance().RewardedVideoAd(new IAdsListener(() => { 
            Debug.Log("onAdsLoad"); 
        }, () => {
            VideoReward();
        }));
    }

    public static void VideoReward()
    {
        GameObject.Find("GameManager").GetComponent<AdRewardVideo>().RewardedAdCompleted();
    }

    public static void InterstitialAd()
    {
        BrirevioSDK.GetInstance().InterstitialAd();
    }
    public static void BannerAd()
    {
        BrirevioSDK.GetInstance().BannerAd();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("Escape key was pressed.");
            // Escape hands off to the SDK's exit when the SDK asks for it; otherwise it only logs
            // and the game keeps running.
            if (BrirevioSDK.GetInstance().ShouldUseSDKExit())
            {
                BrirevioSDK.GetInstance().Exit();
            }
            else
            {
                Debug.Log("Game exit");
            }
        }
    }
}
