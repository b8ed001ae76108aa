// Stand-in for the Java side of the Brirevio SDK (com.brirevio.sdk.BrirevioSDK), reached through the
// AndroidJava bridge, and for Unity's com.unity3d.player.UnityPlayer. Sign-in signs in this machine's
// user. Billing answers unpaid: a pay succeeds only after a test's own call sets paymentsAccepted;
// the purchases are kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace com.brirevio.stubs
{
    public class UnityPlayer
    {
        /// <summary>
        /// In Unity, UnityPlayer.currentActivity is the running Android Activity, but in this stub
        /// it is a plain object with no Activity behind it. Nothing in this file uses it: init, the
        /// only call here that takes an activity, ignores that argument.
        /// </summary>
        public static readonly object currentActivity = new object();
    }

    public class BrirevioSDK
    {
        static readonly BrirevioSDK instance = new BrirevioSDK();

        /// <summary>
        /// False: every pay fails. Only a test sets it.
        /// </summary>
        public static bool paymentsAccepted;
        public static bool adsEnabled = true;

        readonly List<Purchase> purchases = new List<Purchase>();

        public static BrirevioSDK getInstance()
        {
            return instance;
        }

        public void init(object activity, AndroidJavaProxy listener)
        {
            listener.Invoke("onInitialized", new User { userId = Environment.UserName, userName = Environment.UserName, userToken = Guid.NewGuid().ToString("N") });
        }

        public bool isSupport(string feature)
        {
            return feature == "exit";
        }

        public void exit()
        {
            Application.Quit();
        }

        public void pay(string productId, string userId, AndroidJavaProxy listener)
        {
            if (!paymentsAccepted)
            {
                listener.Invoke("onPayFailed", "Payment for " + productId + " was not made");
                return;
            }
            Purchase purchase = new Purchase { productId = productId, productName = productId, cpOrderId = Guid.NewGuid().ToString("N"), userId = userId };
            purchases.Add(purchase);
            listener.Invoke("onPaid", purchase);
        }

        /// <summary>
        /// The user's purchases that are owned and not consumed.
        /// </summary>
        public void queryInventory(string userId, object extension, AndroidJavaProxy listener)
        {
            listener.Invoke("onSuccess", new Inventory { purchases = new JavaList { items = purchases.Where(p => p.userId == userId && !p.consumed).ToList<object>() } });
        }

        public void consumePurchase(string productId, string cpOrderId, AndroidJavaProxy listener)
        {
            Purchase purchase = purchases.FirstOrDefault(p => p.productId == productId && p.cpOrderId == cpOrderId && !p.consumed);
            if (purchase == null)
            {
                listener.Invoke("onFailure", "No owned purchase " + productId + " with order " + cpOrderId);
                return;
            }
            purchase.consumed = true;
            listener.Invoke("onSuccess");
        }

        public bool isAdsEnabled()
        {
            return adsEnabled;
        }
    }

    public class User
    {
        public string userId;
        public string userName;
        public string userToken;

        public string getUserId() { return userId; }
        public string getUserName() { return userName; }
        public string getUserToken() { return userToken; }
    }

    /// <summary>
    /// Both a pay result and an owned purchase.
    /// </summary>
    public class Purchase
    {
        public string productId;
        public string productName;
        public string cpOrderId;
        public string userId;
        public string itemType = "inapp";
        public string extension = "";
        public bool consumed;

        public string getProductId() { return productId; }
        public string getProductName() { return productName; }
        public string getCpOrderId() { return cpOrderId; }
        public string getItemType() { return itemType; }
        public string getExtension() { return extension; }
    }

    public class Inventory
    {
        public JavaList purchases;

        public JavaList getPurchaseInfos() { return purchases; }
    }

    public class JavaList
    {
        public List<object> items;

        public int size() { return items.Count; }
        public object get(int index) { return items[index]; }
    }
}
