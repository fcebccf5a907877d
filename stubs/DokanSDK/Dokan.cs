// Stand-in for the Dokan payment service SDK: purchases answer unpaid (cancelled) unless a test
// has paid the next one, and only a paid purchase's token checks out, once.
using System.Collections.Generic;
using UnityEngine;

namespace DokanSDK
{
    public static class Dokan
    {
        public delegate void PurchaseOnCompleteCallback(string token, int status);
        public delegate void PurchaseCancelCallback();
        public delegate void CheckOrderCallback(OrderInfo orderInfo);
        public delegate void CheckOrderErrorCallback();

        private const int StatusPaid = 1;

        private static bool initialized;
        private static int paidPrice;
        private static bool paidCheckable;
        private static int lastToken;
        private static readonly Dictionary<string, int> paidOrders = new Dictionary<string, int>();

        public static void Init()
        {
            initialized = true;
            Debug.Log("Dokan: initialized");
        }

        /// <summary>
        /// Test-only: the next purchase is paid at this price (in coins); unless checkable, its
        /// order is not on record, so its check fails. The game never calls it.
        /// </summary>
        public static void PayNextPurchase(int price, bool checkable = true)
        {
            paidPrice = price;
            paidCheckable = checkable;
        }

        /// <summary>
        /// Without Init or a paid purchase pending, the purchase is cancelled.
        /// </summary>
        public static void StartPurchase(PurchaseOnCompleteCallback onComplete, PurchaseCancelCallback onCancel)
        {
            int price = paidPrice;
            paidPrice = 0;
            if (!initialized || price <= 0)
            {
                Debug.Log("Dokan: purchase cancelled");
                onCancel();
                return;
            }
            lastToken++;
            string token = "dokan-" + lastToken;
            if (paidCheckable)
                paidOrders[token] = price;
            onComplete(token, StatusPaid);
        }

        /// <summary>
        /// A paid purchase's token gives its order once; any other token, or a second check,
        /// calls onError.
        /// </summary>
        public static void CheckOrder(string token, CheckOrderCallback onOrder, CheckOrderErrorCallback onError)
        {
            int price;
            if (token == null || !paidOrders.Remove(token, out price))
            {
                onError();
                return;
            }
            OrderInfo order = new OrderInfo();
            order.status = "paid";
            order.price = price;
            order.coin = price;
            order.productName = price + " coins";
            onOrder(order);
        }
    }
}
