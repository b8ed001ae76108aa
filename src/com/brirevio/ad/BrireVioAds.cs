/*
 * Bridges Unity to a Java ADManager singleton on Android and receives its callbacks. A caller gets
 * the single component through getInstance, which creates a persistent GameObject on first use.
 * After that, init, setlistener and the ad methods each fetch the current Unity activity and the
 * ADManager instance, then call one Java method; off Android they do nothing. setlistener gives
 * Java this GameObject's name so it can reach the public callback methods, which pass load and
 * completion events to the AdRewardVideo component on GameManager or set the shared static adTag
 * flag.
 */
using UnityEngine;


namespace com.brirevio.ad
{

    public class BrireVioAds : MonoBehaviour
    {
        /// <summary>
        /// adTag is static, so every caller shares it; only DisableADButton sets it, always to
        /// true, and nothing here resets it. instance holds the component made by getInstance.
        /// </summary>
        static public bool adTag;  	private static BrireVioAds instance;  
      
        /// <summary>
        /// Needs a scene object named GameManager that carries AdRewardVideo; if Find returns null,
        /// the chained GetComponent call throws and the log line is skipped.
        /// </summary>
        public void VideoAdsLoadSuccess()
        {
            GameObject.Find("GameManager").GetComponent<AdRewardVideo>().EnableAdVideo();
            Debug.Log("VideoAdsLoadSuccess");
        }
        /// <summary>
        /// Repeats the GameManager lookup on each call rather than caching it, and reports a
        /// completed rewarded video instead of a loaded one.
        /// </summary>
        public void VideoAdsCallBack()
        {
            GameObject.Find("GameManager").GetComponent<AdRewardVideo>().RewardedAdCompleted();
            Debug.Log("VideoAdsCallBack");
        }


        /// <summary>
        /// Only sets the shared flag; no button is touched here, so whatever reads adTag decides
        /// what it means.
        /// </summary>
        public void DisableADButton()
        {
            adTag = true;
            Debug.Log("DisableADButton");
        }




        /// <summary>
        /// Creates the component lazily, on the first call or after it was destroyed, since a
        /// destroyed Unity object tests false. The new GameObject is named SuperADSDK and survives
        /// scene loads, and every later call returns that same component.
        /// </summary>
        public static BrireVioAds getInstance()
        {
            if (!instance)
            {
                var helperGameObj = new GameObject("SuperADSDK");
                DontDestroyOnLoad(helperGameObj);
                instance = helperGameObj.AddComponent<BrireVioAds>();
                Debug.Log("SuperADSDK-Version 6.0");
            }

            return instance;
        }

        /// <summary>
        /// Runs on every pause and resume; like init and the ad methods, it calls Java only on
        /// Android.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return;
            }
            // True means the app is going to the background, false that it is coming back.
            if (pauseStatus)
            {
                instance.onPause();
            }
            else
            {
                instance.onResume();
            }

        }

        /// <summary>
        /// Has no platform check of its own and relies on OnApplicationPause returning early off
        /// Android.
        /// </summary>
        private void onPause()
        {
            Debug.Log("onpause");
            // The nested using blocks release each Java reference, innermost first, as soon as the
            // call returns; the same pattern repeats in every Java call below.
            using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (var unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    using (var adManagerClass = new AndroidJavaClass("com.brirevio.ad.ADManager"))
                    {
                        using (var adManager = adManagerClass.CallStatic<AndroidJavaObject>("getInstance"))
                        {

                            adManager.Call("onPause", unityActivity);
                        }
                    }

                }
            }

        }

        /// <summary>
        /// Matches onPause step for step, differing only in the Java method it calls.
        /// </summary>
        private void onResume()
        {
            Debug.Log("onresume");
            using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (var unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    using (var adManagerClass = new AndroidJavaClass("com.brirevio.ad.ADManager"))
                    {
                        using (var adManager = adManagerClass.CallStatic<AndroidJavaObject>("getInstance"))
                        {

                            adManager.Call("onResume", unityActivity);
                        }
                    }

                }
            }

        }


        /// <summary>
        /// Off Android this returns without effect, so the editor and other platforms skip ad setup
        /// silently; no method here enforces calling it before setlistener or the ad methods.
        /// </summary>
        public void init()
        {
            if (Application.platform == RuntimePlatform.Android)
            {

                using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (var unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        using (var adManagerClass = new AndroidJavaClass("com.brirevio.ad.ADManager"))
                        {
                            using (var adManager = adManagerClass.CallStatic<AndroidJavaObject>("getInstance"))
                            {
                                Debug.Log("Init");
                                adManager.Call("initWithUnity", unityActivity);
                            }
                        }

                    }
                }
            }

        }
        /// <summary>
        /// transform.name is this GameObject's name, SuperADSDK when the component came from
        /// getInstance; Java receives it along with the activity.
        /// </summary>
        public void setlistener()
        {
            SetListener(transform.name);
        }

        private void SetListener(string objectName)
        {
            if (Application.platform == RuntimePlatform.Android)
            {

                using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (var unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        using (var adManagerClass = new AndroidJavaClass("com.brirevio.ad.ADManager"))
                        {
                            using (var adManager = adManagerClass.CallStatic<AndroidJavaObject>("getInstance"))
                            {
                                Debug.Log("setListener");
                                adManager.Call("setListener", unityActivity, objectName);
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Returns nothing; any outcome has to come back through callback methods such as
        /// VideoAdsLoadSuccess or VideoAdsCallBack.
        /// </summary>
        public void videoAds()
        {
            if (Application.platform == RuntimePlatform.Android)
            {

                using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (var unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        using (var adManagerClass = new AndroidJavaClass("com.brirevio.ad.ADManager"))
                        {
                            using (var adManager = adManagerClass.CallStatic<AndroidJavaObject>("getInstance"))
                            {
                                Debug.Log("load Video");
                                adManager.Call("video", unityActivity);
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Calls the Java method named Insvideo, a name that differs from this C# method's, so a
        /// rename on either side must keep the string in step.
        /// </summary>
        public void interstitialAds()
        {
            if (Application.platform == RuntimePlatform.Android)
            {

                using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (var unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        using (var adManagerClass = new AndroidJavaClass("com.brirevio.ad.ADManager"))
                        {
                            using (var adManager = adManagerClass.CallStatic<AndroidJavaObject>("getInstance"))
                            {
                                Debug.Log("load Ins");
                                adManager.Call("Insvideo", unityActivity);
                            }
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Same pattern as the other ad methods; here the Java method shares this method's name,
        /// BannerAds.
        /// </summary>
        public void BannerAds()
        {
            if (Application.platform == RuntimePlatform.Android)
            {

                using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (var unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        using (var adManagerClass = new AndroidJavaClass("com.brirevio.ad.ADManager"))
                        {
                            using (var adManager = adManagerClass.CallStatic<AndroidJavaObject>("getInstance"))
                            {
                                Debug.Log("show Banner");
                                adManager.Call("BannerAds", unityActivity);
                            }
                        }

                    }
                }
            }
        }
    }
}
