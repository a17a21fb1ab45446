// Stand-in for the Android app's Java side (com.dalbetra.game.MainActivity), reached through
// AndroidJavaClass and AndroidJavaObject, which print every call. It answers the few calls that the Java side
// answers with UnitySendMessage-style calls to the object that holds Plugin_Miririo; every other call only prints.
using System;
using UnityEngine;

namespace com.dalbetra.game
{
    public class MainActivity
    {
        /// <summary>The object that the Java side sends its answers to.</summary>
        public const string UnityObject = "Plugin_Miririo";

        private static readonly MainActivity Instance = new MainActivity();

        /// <summary>Billing answers unpaid; only a test's own call sets this, for the next purchase alone.</summary>
        public static bool PayNextPurchase;

        /// <summary>What the player types into the gift-code dialog.</summary>
        public static string TypedCode = string.Empty;

        public static MainActivity getInstance() { return Instance; }

        private static void UnitySendMessage(string method, string message)
        {
            GameObject.Find(UnityObject).SendMessage(method, message);
        }

        public void purchaseProduct(string productId, string desc, float price, bool isChannelPid)
        {
            bool paid = PayNextPurchase;
            PayNextPurchase = false;
            UnitySendMessage(paid ? "BuySuccess" : "BuyFail", string.Empty);
        }

        public void Exchange() { UnitySendMessage("ExchangeString", TypedCode); }

        public void TencentLogin(int kind)
        {
            UnitySendMessage("TencentAcount", Guid.NewGuid().ToString("N"));
            UnitySendMessage("TencentResult", kind == 1 ? "1" : kind == 2 ? "2" : "0");
        }

        public void TencentLoginOut() { UnitySendMessage("TencentResult", "3"); }
    }
}
