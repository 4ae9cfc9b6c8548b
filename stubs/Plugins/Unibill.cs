// Stand-in for the Unibill in-app billing plug-in: lists the products of Products.json (next to the game),
// initialises successfully, answers every purchase unpaid and every restore with nothing bought.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Unibill
{
    public enum UnibillState { SUCCESS }

    public class PurchasableItem
    {
        public string Id, name, localizedPriceString, isoCurrencySymbol, receipt;
        public decimal priceInLocalCurrency;
        public int coins;
    }

    public class PurchaseEvent
    {
        public PurchasableItem PurchasedItem { get; }
        public PurchaseEvent(PurchasableItem item) { PurchasedItem = item; }
    }

    public static class Unibiller
    {
        /// <summary>Test hook, for test code only: when true, purchases are answered paid.</summary>
        public static bool TestAnswerPaid;

        public static event Action<UnibillState> onBillerReady;
        public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
        public static event Action<PurchasableItem> onPurchaseCancelled;
        public static event Action<PurchasableItem> onPurchaseFailed;
        public static event Action<PurchasableItem> onPurchaseDeferred;
        public static event Action<bool> onTransactionsRestored;

        public static bool Initialised { get; private set; }
        public static PurchasableItem[] AllPurchasableItems { get; private set; } = new PurchasableItem[0];

        static readonly Dictionary<string, int> purchaseCounts = new Dictionary<string, int>();
        static readonly Dictionary<string, decimal> balances = new Dictionary<string, decimal>();

        static Unibiller()
        {
            Engine.Resetting += () =>
            {
                Initialised = false; TestAnswerPaid = false; purchaseCounts.Clear(); balances.Clear();
                onBillerReady = null; onPurchaseCompleteEvent = null; onPurchaseCancelled = null; onPurchaseFailed = null; onPurchaseDeferred = null; onTransactionsRestored = null;
            };
        }

        public static void Initialise()
        {
            AllPurchasableItems = Impl.ProductCatalog.Load();
            Initialised = true;
            Debug.Log("Unibill: initialised with " + AllPurchasableItems.Length + " products");
            onBillerReady?.Invoke(UnibillState.SUCCESS);
        }

        public static void initiatePurchase(PurchasableItem item, string developerPayload)
        {
            if (!TestAnswerPaid)
            {
                Debug.Log("Unibill: purchase of " + item.Id + " failed: not paid");
                onPurchaseFailed?.Invoke(item);
                return;
            }
            purchaseCounts[item.Id] = GetPurchaseCount(item.Id) + 1;
            balances["Coins"] = GetCurrencyBalance("Coins") + item.coins;
            // The receipt is made up here, whereas a real store returns one it has signed.
            item.receipt = "test-receipt-" + Guid.NewGuid().ToString("N");
            Debug.Log("Unibill: purchase of " + item.Id + " paid (test)");
            onPurchaseCompleteEvent?.Invoke(new PurchaseEvent(item));
        }

        public static void restoreTransactions()
        {
            Debug.Log("Unibill: restore finished, nothing bought");
            onTransactionsRestored?.Invoke(true);
        }

        public static int GetPurchaseCount(string id) => purchaseCounts.TryGetValue(id, out int n) ? n : 0;

        public static decimal GetCurrencyBalance(string currency) => balances.TryGetValue(currency, out decimal b) ? b : 0;

        public static void DebitBalance(string currency, decimal amount) => balances[currency] = GetCurrencyBalance(currency) - amount;
    }
}

namespace Unibill.Impl
{
    static class ProductCatalog
    {
        public static PurchasableItem[] Load()
        {
            using var doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Products.json")));
            // The numeric price is read back from the display price by keeping only digits and
            // dots, whereas the real store supplies it: "$0.99" gives 0.99, while "0,99" gives 99.
            return doc.RootElement.EnumerateArray().Select(p => new PurchasableItem
            {
                Id = p.GetProperty("id").GetString(),
                name = p.GetProperty("name").GetString(),
                localizedPriceString = p.GetProperty("price").GetString(),
                priceInLocalCurrency = decimal.Parse(new string(p.GetProperty("price").GetString().Where(c => char.IsDigit(c) || c == '.').ToArray()), CultureInfo.InvariantCulture),
                isoCurrencySymbol = p.GetProperty("currency").GetString(),
                coins = p.GetProperty("coins").GetInt32(),
            }).ToArray();
        }
    }
}
