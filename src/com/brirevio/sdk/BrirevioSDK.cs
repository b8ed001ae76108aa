/*
 * Connects Unity on Android to a Java SDK for login, payments, purchase queries and ads. Each
 * I*Listener class is an AndroidJavaProxy whose methods Java calls by name. These proxies copy
 * Java objects into the plain types UserInfo, PayResult and PurchaseInfo before running the stored
 * actions. For pay, query, consume and rewarded ads, BrirevioSDK hands Java a fresh listener that
 * only enqueues the caller's action, and its Update runs those actions on Unity's main thread.
 * Init instead passes the caller's listener straight to Java, so its actions are not moved onto
 * the main thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using UnityEngine;

namespace com.brirevio.sdk
{
     
    /// <summary>
    /// The base string must name the Java interface exactly. AndroidJavaProxy routes calls to
    /// onInitialized and onInitializeFailed by method name, so renaming either breaks the callback.
    /// </summary>
    public class IInitListener : AndroidJavaProxy
    {
        internal Action<UserInfo> onInitializedAction;
        internal Action<string> onInitializeFailedAction;

        public IInitListener(Action<UserInfo> onInitializedAction, Action<string> onInitializeFailedAction) : base("com.brirevio.sdk.IInitListener")
        {
            this.onInitializedAction = onInitializedAction;
            this.onInitializeFailedAction = onInitializeFailedAction;
        }

        public void onInitialized(AndroidJavaObject userInfo)
        {
            Debug.Log("[ATSDK] onInitialized");
            // The Java userInfo is read through its getters only when an action is set, because
            // the null-conditional skips evaluating the argument.
            onInitializedAction?.Invoke(UserInfo.FromJavaObject(userInfo));
        }

        public void onInitializeFailed(string message)
        {
            Debug.Log("[ATSDK] onInitializeFailed");
            onInitializeFailedAction?.Invoke(message);
        }
    }
     
    /// <summary>
    /// Same pattern for payment results. Callbacks may arrive off Unity's main thread, which is why
    /// BrirevioSDK.Pay wraps this listener and queues its actions.
    /// </summary>
    public class IPayListener : AndroidJavaProxy
    {
        /// <summary>
        /// Public so the wrappers in BrirevioSDK can read the caller's actions when they enqueue
        /// them.
        /// </summary>
        public Action<PayResult> onPaidAction;
        public Action<string> onPayFailedAction;

        public IPayListener(Action<PayResult> onPaidAction, Action<string> onPayFailedAction) : base("com.brirevio.sdk.IPayListener")
        {
            this.onPaidAction = onPaidAction;
            this.onPayFailedAction = onPayFailedAction;
        }

        public void onPaid(AndroidJavaObject payResult)
        {
            Debug.Log("[ATSDK] onPaid");
            onPaidAction?.Invoke(PayResult.FromJavaObject(payResult));
        }

        public void onPayFailed(string message)
        {
            Debug.Log("[ATSDK] onPayFailed");
            onPayFailedAction?.Invoke(message);
        }
    }
     
    /// <summary>
    /// Plain C# copy of a Java pay result, built only through FromJavaObject.
    /// </summary>
    public class PayResult
    {
        public string productId;
        public string cpOrderId;
        public string productName;
        public string extension;

        private PayResult(string productId, string cpOrderId, string productName, string extension)
        {
            this.productId = productId;
            this.cpOrderId = cpOrderId;
            this.productName = productName;
            this.extension = extension;
        }

        public static PayResult FromJavaObject(AndroidJavaObject javaObject)
        {
            // Each field comes from one getter call on the Java object, in the constructor's
            // order: product id, order id, name and extension.
            return new PayResult(
                javaObject.Call<string>("getProductId"),
                javaObject.Call<string>("getCpOrderId"),
                javaObject.Call<string>("getProductName"),
                javaObject.Call<string>("getExtension"));
        }
    }
     
    /// <summary>
    /// Login data copied out of Java. Unlike the other result types, it also has a public
    /// constructor.
    /// </summary>
    public class UserInfo
    {
        public string userId;
        public string userName;
        public string userToken;

        public UserInfo(string userId, string userName, string userToken)
        {
            this.userId = userId;
            this.userName = userName;
            this.userToken = userToken;
        }

        public static UserInfo FromJavaObject(AndroidJavaObject javaObject)
        {
            return new UserInfo(
                javaObject.Call<string>("getUserId"),
                javaObject.Call<string>("getUserName"),
                javaObject.Call<string>("getUserToken"));
        }
    }
     
    public class IQueryListener : AndroidJavaProxy
    {
        public Action<List<PurchaseInfo>> onSuccessAction;
        public Action<string> onFailureAction;

        public IQueryListener(Action<List<PurchaseInfo>> onSuccessAction, Action<string> onFailureAction) : base("com.brirevio.sdk.IQueryListener")
        {
            this.onSuccessAction = onSuccessAction;
            this.onFailureAction = onFailureAction;
        }

        /// <summary>
        /// Nothing is read from Java unless a success action exists. The using blocks release the
        /// inventory, the list and each entry once they have been copied.
        /// </summary>
        public void onSuccess(AndroidJavaObject inventoryObj)
        {
            if (onSuccessAction != null)
            {
                List<PurchaseInfo> purchaseList = new List<PurchaseInfo>();
                using (inventoryObj)
                {
                    using (AndroidJavaObject purchaseInfoList = inventoryObj.Call<AndroidJavaObject>("getPurchaseInfos"))
                    {
                        // size and get are java.util.List methods, so an empty Java list yields an
                        // empty C# list rather than null.
                        int size = purchaseInfoList.Call<int>("size");
                        for (int i = 0; i < size; ++i)
                        {
                            using (AndroidJavaObject purchaseInfo = purchaseInfoList.Call<AndroidJavaObject>("get", i))
                            {
                                purchaseList.Add(PurchaseInfo.FromJavaObject(purchaseInfo));
                            }
                        }
                    }
                }

                onSuccessAction.Invoke(purchaseList);
            }
        }

        public void onFailure(string message)
        {
            onFailureAction?.Invoke(message);
        }
    }
     
    public class PurchaseInfo
    {
        public string itemType;
        public string cpOrderId;
        public string extension;
        public string productId;

        /// <summary>
        /// productId comes third and extension fourth, and FromJavaObject passes the getters in
        /// that same order.
        /// </summary>
        private PurchaseInfo(string itemType, string cpOrderId, string productId, string extension)
        {
            this.itemType = itemType;
            this.cpOrderId = cpOrderId;
            this.productId = productId;
            this.extension = extension;
        }

        public static PurchaseInfo FromJavaObject(AndroidJavaObject javaObject)
        {
            return new PurchaseInfo(
                javaObject.Call<string>("getItemType"),
                javaObject.Call<string>("getCpOrderId"),
                javaObject.Call<string>("getProductId"),
                javaObject.Call<string>("getExtension"));
        }
    }
     
    public class IConsumeListener : AndroidJavaProxy
    {
        public Action onSuccessAction;
        public Action<string> onFailureAction;

        public IConsumeListener(Action onSuccessAction, Action<string> onFailureAction) : base("com.brirevio.sdk.IConsumeListener")
        {
            this.onSuccessAction = onSuccessAction;
            this.onFailureAction = onFailureAction;
        }

        public void onSuccess()
        {
            onSuccessAction?.Invoke();
        }

        public void onFailure(string message)
        {
            onFailureAction?.Invoke(message);
        }
    }

    /// <summary>
    /// Rewarded-ad callbacks carry no data. Loaded and complete arrive as separate calls.
    /// </summary>
    public class IAdsListener : AndroidJavaProxy
    {
        public Action onAdsLoadedAction;
        public Action onAdsCompleteAction;

        public IAdsListener(Action onAdsLoadedAction, Action onAdsCompleteAction) : base("com.brirevio.sdk.IAdsListener")
        {
            this.onAdsLoadedAction = onAdsLoadedAction;
            this.onAdsCompleteAction = onAdsCompleteAction;
        }

        public void onAdsLoaded()
        {
            onAdsLoadedAction?.Invoke();
        }

        public void onAdsComplete()
        {
            onAdsCompleteAction?.Invoke();
        }
    }
    
    public class BrirevioSDK : MonoBehaviour
    {
        /// <summary>
        /// Both Java singletons are fetched through getInstance the first time this class is
        /// touched, which needs the Android player behind AndroidJavaClass.
        /// </summary>
        private static readonly AndroidJavaObject sdkObj = new AndroidJavaClass("com.brirevio.sdk.BrirevioSDK").CallStatic<AndroidJavaObject>("getInstance");
        
        private static readonly AndroidJavaObject adsObj = new AndroidJavaClass("com.brirevio.sdk.plugin.BrirevioAds").CallStatic<AndroidJavaObject>("getInstance");
        
        public void Init(IInitListener initListener)
        {
            // init receives the current Android activity from UnityPlayer.currentActivity. Both
            // Java references are released once the call returns.
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                sdkObj.Call("init", activity, initListener);
            }
        }
        
        public bool ShouldUseSDKExit()
        {
            return sdkObj.Call<bool>("isSupport", "exit");
        }
        
        public void Exit()
        {
            sdkObj.Call("exit");
        }
        
        public void Pay(string productId, string userId, IPayListener payListener)
        {
            // Java receives a new listener whose callbacks only enqueue the caller's action. The
            // caller's own listener never reaches Java, and its actions run later from Update.
            sdkObj.Call("pay", productId, userId, new IPayListener(payResult =>
            {
                queue.Enqueue(() => payListener.onPaidAction(payResult));
            }, message =>
            {
                queue.Enqueue(() => payListener.onPayFailedAction(message));
            }));
        }

        public void QueryInventory(string userId, IQueryListener queryListener)
        {
            // Uses the same queueing as Pay. The purchase list built on the callback thread is
            // handed to the main thread unchanged.
            sdkObj.Call("queryInventory", userId, null, new IQueryListener(purchaseInfos =>
            {
                queue.Enqueue(() => queryListener.onSuccessAction(purchaseInfos));
            }, message =>
            {
                queue.Enqueue(() => queryListener.onFailureAction(message));
            }));
        }
        
        public void ConsumePurchase(string productId, string cpOrderId, IConsumeListener consumeListener)
        {
            sdkObj.Call("consumePurchase", productId, cpOrderId, new IConsumeListener(() =>
            {
                queue.Enqueue(() => consumeListener.onSuccessAction());
            }, message =>
            {
                queue.Enqueue(() => consumeListener.onFailureAction(message));
            }));
        }
        
        public void ConsumePurchase(PurchaseInfo purchaseInfo, IConsumeListener consumeListener)
        {
            // Java calls the inner listener, which queues this wrapper's action. When Update runs
            // that action, it queues the caller's action, and the same loop in Update runs it
            // within that frame.
            ConsumePurchase(purchaseInfo.productId, purchaseInfo.cpOrderId, new IConsumeListener(() =>
            {
                queue.Enqueue(() => consumeListener.onSuccessAction());
            }, message =>
            {
                queue.Enqueue(() => consumeListener.onFailureAction(message));
            }));
        }
        
        public bool IsAdsEnabled()
        {
            return sdkObj.Call<bool>("isAdsEnabled");
        }

        public void BannerAd()
        {
            // Banner and interstitial ads take no listener, so nothing is queued.
            adsObj.Call("bannerAd");
        }
        
        public void InterstitialAd()
        {
            adsObj.Call("interstitialAd");
        }

        public void RewardedVideoAd(IAdsListener listener)
        {
            adsObj.Call("rewardedVideoAd", new IAdsListener(() =>
            {
                queue.Enqueue(() => listener.onAdsLoadedAction());
            }, () =>
            {
                queue.Enqueue(() => listener.onAdsCompleteAction());
            }));
        }
        
        private static BrirevioSDK instance;

        /// <summary>
        /// Creates the host GameObject on the first call and keeps it across scene loads, so Update
        /// keeps draining the queue.
        /// </summary>
        public static BrirevioSDK GetInstance()
        {
            if (instance == null)
            {
                GameObject gameObject = new GameObject("BrirevioSDK");
                DontDestroyOnLoad(gameObject);
                instance = gameObject.AddComponent<BrirevioSDK>();
            }
            return instance;
        }

        /// <summary>
        /// Safe to fill from Java's threads while Update drains it on the main thread.
        /// </summary>
        private ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();

        /// <summary>
        /// Lets other code schedule work on the main thread through the same queue.
        /// </summary>
        public void Push(Action action)
        {
            queue.Enqueue(action);
        }
        
        private void Update()
        {
            // Drains until the queue is empty, including actions added while draining. If an
            // action throws, the remaining actions wait for the next frame.
            while (queue.TryDequeue(out Action action))
            {
                action();
            }
        }
    }
}
