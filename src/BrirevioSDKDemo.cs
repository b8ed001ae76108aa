/*
 * Demonstrates the SDK's login, purchase and ad flow with a gold counter stored in PlayerPrefs
 * under "Golds". Awake starts init and keeps the returned user. Start loads the counter. If init
 * has completed, Start queries the user's unconsumed purchases, consumes each one and credits 100
 * gold for every "100golds" item, then sets up ads. BuyOneGold pays and consumes the order before
 * crediting, and a completed rewarded video adds 10. All crediting goes through IncreaseGolds,
 * which updates the label and persists the total.
 */
using com.brirevio.sdk;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BrirevioSDKDemo : MonoBehaviour
{
    bool initialized;
    bool adsEnabled;

    UserInfo userInfo;

    [SerializeField] public Button interstitialAdButton;
    [SerializeField] public Button videoAdButton;
    public int goldNum;
    public Text goldText;
    
    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        BrirevioSDK.GetInstance().Init(new IInitListener((UserInfo userInfo) =>
        {
            // userInfo is set only here, so the userId reads in Start and BuyOneGold depend on
            // this callback having already run.
            this.userInfo = userInfo;
            initialized = true;
        }, (string message) =>
        {
            Debug.Log(message);
        }));
    }

    void Start() {
        goldNum = PlayerPrefs.GetInt("Golds", 0);
        goldText.text = "Golds: " + goldNum;

        if (initialized)
        {
            adsEnabled = BrirevioSDK.GetInstance().IsAdsEnabled();
            BrirevioSDK.GetInstance().QueryInventory(userInfo.userId, new IQueryListener((List<PurchaseInfo> purchaseInfos) =>
            {
                foreach (PurchaseInfo purchaseInfo in purchaseInfos)
                {
                    // Every purchase found is consumed, but gold is credited only after the
                    // consume succeeds and only for the "100golds" product, so other product ids
                    // are consumed with no reward.
                    BrirevioSDK.GetInstance().ConsumePurchase(purchaseInfo, new IConsumeListener(() =>
                    {
                        if (purchaseInfo.productId.Equals("100golds"))
                        {
                            IncreaseGolds(100, "query");
                            Debug.Log("[AfterQuery] Consume success, deliver one gold to player!");
                        }
                    },(string message) => {
                        Debug.Log(message);
                    }));
                }
            }, (string message) =>
            {
                Debug.Log(message);
            }));

            HandleAds();
        }
        else
        {
            Debug.Log("Not initialized.");
        }

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("Escape key was pressed.");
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

    public void BuyOneGold()
    {
        Debug.Log("BuyOneGold");

        BrirevioSDK.GetInstance().Pay("100golds", userInfo.userId, new IPayListener((PayResult payResult) => { 
            Debug.Log("onPaid");

            // After a successful payment the order is consumed by product id and order id. Gold is
            // added only in the consume-success callback, and a failed consume only logs.
            BrirevioSDK.GetInstance().ConsumePurchase(payResult.productId, payResult.cpOrderId, new IConsumeListener(() =>
            {
                Debug.Log("onConsumed");
                IncreaseGolds(100, "paid");
                Debug.Log("Consume success, deliver one hundred gold to player!");
            }, (string message) =>
            {
                Debug.Log("Failed to consume => " + message);
            }));

        }, (string message) =>
        {
            Debug.Log(message);
        }));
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
            interstitialAdButton.gameObject.SetActive(false);
            videoAdButton.gameObject.SetActive(false);
        }
    }

    public void InterstitialAd()
    {
        BrirevioSDK.GetInstance().InterstitialAd();
    }

    public void VideoAd()
    {
        BrirevioSDK.GetInstance().RewardedVideoAd(new IAdsListener(() => { 
            Debug.Log("onAdsLoad"); 
        }, () => { 
            IncreaseGolds(10, "video complete"); 
        }));
    }

    private void IncreaseGolds(int num, string reason)
    {
        // Adds to the running total, for example 40 plus 100 from a purchase gives 140, and stores
        // it under "Golds" so Start reloads it on the next launch.
        goldNum += num;
        goldText.text = "Golds: " + goldNum + ", Reason: " + reason;
        PlayerPrefs.SetInt("Golds", goldNum);
    }
}
