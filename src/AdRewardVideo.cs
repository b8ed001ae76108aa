/*
 * Credits a rewarded-video bonus to the saved player and manages the two reward buttons. Start
 * builds the save path and, one second later, hides both buttons if the SDK reports ads disabled.
 * RewardVideo asks BrireVio to play a video. Its completion callback finds this component on
 * "GameManager" and calls RewardedAdCompleted, which loads the player, adds
 * GlobalInfo.rewardCoins, saves and refreshes both coin labels.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class AdRewardVideo : MonoBehaviour
{
    public Text TextEggCoins;
    public Text TextToolsCoins;
    public string configFileName;
    string fileName;
    public GameObject AdVideoButton1;
    public GameObject AdVideoButton2;
    public bool AdReady;

    bool adsEnabled;

    // Use this for initialization
    void Start()
    {
        fileName = Path.Combine(Application.persistentDataPath, "data");
        fileName = Path.Combine(fileName, configFileName + ".txt");

        // NOTE: We wait until 1 sec after failed InitializeSDK function to check if ads are available
        StartCoroutine(DelayCheckAds());
    }

    System.Collections.IEnumerator DelayCheckAds()
    {
        yield return new WaitForSeconds(1f);

        adsEnabled = com.brirevio.sdk.BrirevioSDK.GetInstance().IsAdsEnabled();
        if (!adsEnabled)
        {
            Debug.Log("Ads is not allowed");
            DisableAdVideo();
        }
    }


    public void RewardedAdCompleted()
    {
        PlayerInfo player = DataSaver.loadData<PlayerInfo>(configFileName);

            
            player.score = player.score + GlobalInfo.rewardCoins;
            DataSaver.saveData<PlayerInfo>(player, configFileName);
            // With the "#,#" format a score of 0 renders as an empty label, while 12345 renders as
            // "12,345" when the group separator is a comma.
            TextEggCoins.text = player.score.ToString("#,#");
            TextToolsCoins.text = player.score.ToString("#,#");
            

    }

    public void DisableAdVideo()
    {
        AdVideoButton1.SetActive(false);
        AdVideoButton2.SetActive(false);

    }

    public void EnableAdVideo()
    {
        AdVideoButton1.SetActive(true);
        AdVideoButton2.SetActive(true);
    }
    

         // Ads
     public void RewardVideo()
    {
        // Coins are credited later through BrireVio's completion callback, not here.
        BrireVio.VideoAd();
    }
}
