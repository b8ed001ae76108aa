// Stand-in for the Java side of the Brirevio SDK's ads (com.brirevio.sdk.plugin.BrirevioAds) and of
// the ad manager (com.brirevio.ad.ADManager), reached through the AndroidJava bridge: no ad is shown,
// each prints that it is, and a rewarded video finishes at once.
using System;
using UnityEngine;

namespace com.brirevio.stubs
{
    public class BrirevioAds
    {
        static readonly BrirevioAds instance = new BrirevioAds();

        public static BrirevioAds getInstance()
        {
            return instance;
        }

        public void bannerAd()
        {
            Console.WriteLine("[Ads] banner shown");
        }

        public void interstitialAd()
        {
            Console.WriteLine("[Ads] interstitial shown");
        }

        public void rewardedVideoAd(AndroidJavaProxy listener)
        {
            Console.WriteLine("[Ads] rewarded video shown");
            listener.Invoke("onAdsLoaded");
            listener.Invoke("onAdsComplete");
        }
    }

    public class ADManager
    {
        static readonly ADManager instance = new ADManager();

        string listener;

        public static ADManager getInstance()
        {
            return instance;
        }

        public void initWithUnity(object activity)
        {
            Console.WriteLine("[Ads] ADManager started");
        }

        public void setListener(object activity, string objectName)
        {
            listener = objectName;
        }

        /// <summary>
        /// Sends to the listening object as UnitySendMessage does.
        /// </summary>
        public void video(object activity)
        {
            GameObject target = GameObject.Find(listener);
            if (!BrirevioSDK.adsEnabled)
            {
                target.SendMessage("DisableADButton");
                return;
            }
            Console.WriteLine("[Ads] rewarded video shown");
            target.SendMessage("VideoAdsLoadSuccess");
            target.SendMessage("VideoAdsCallBack");
        }

        public void Insvideo(object activity)
        {
            Console.WriteLine("[Ads] interstitial shown");
        }

        public void BannerAds(object activity)
        {
            Console.WriteLine("[Ads] banner shown");
        }

        public void onPause(object activity)
        {
            Console.WriteLine("[Ads] ADManager paused");
        }

        public void onResume(object activity)
        {
            Console.WriteLine("[Ads] ADManager resumed");
        }
    }
}
