// Stand-in for the Unibill billing service (not Unibill itself). Its items and prices come from the
// game's Resources/unibillInventory.json. The coin balance is real and kept in PlayerPrefs. There is
// no store here, so it answers unpaid: every purchase fails, a restore restores nothing and every
// purchase count is 0, unless a test sets one itself.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public class PurchasableItem
{
    public string Id { get; internal set; }
    public string LocalId { get { return Id; } }
    public string name { get { return Id; } }
    public string localizedTitle { get; internal set; }
    public string localizedPriceString { get; internal set; }
}

public class PurchaseEvent
{
    public PurchasableItem PurchasedItem { get; internal set; }
    public string Receipt { get; internal set; }
}

public static class Unibiller
{
    public static event Action<UnibillState> onBillerReady;
    public static event Action<bool> onTransactionsRestored;
    public static event Action<PurchasableItem> onPurchaseCancelled;
    public static event Action<PurchasableItem> onPurchaseFailed;
    public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
    public static event Action<PurchasableItem> onPurchaseDeferred;
    public static event Action<string, int> onDownloadProgressedEvent;

    static List<PurchasableItem> items;
    static readonly Dictionary<string, int> counts = new Dictionary<string, int>();

    public static void Initialise(List<PurchasableItem> runtimeItems = null)
    {
        var asset = Resources.Load("unibillInventory.json") as TextAsset;
        items = new List<PurchasableItem>();
        if (asset != null)
            foreach (var e in JsonDocument.Parse(asset.text).RootElement.GetProperty("items").EnumerateArray())
                items.Add(new PurchasableItem
                {
                    Id = e.GetProperty("id").GetString(),
                    localizedTitle = e.GetProperty("title").GetString(),
                    localizedPriceString = e.GetProperty("price").GetString()
                });
        if (runtimeItems != null) items.AddRange(runtimeItems);
        onBillerReady?.Invoke(asset == null ? UnibillState.CRITICAL_ERROR : UnibillState.SUCCESS);
    }

    public static PurchasableItem GetPurchasableItemById(string id)
    {
        return items?.FirstOrDefault(i => i.Id == id);
    }

    public static void initiatePurchase(string id, string developerPayload)
    {
        var item = GetPurchasableItemById(id) ?? new PurchasableItem { Id = id, localizedTitle = id };
        Debug.Log("[Billing] no store here: purchase of " + id + " fails");
        onPurchaseFailed?.Invoke(item);
    }

    public static void restoreTransactions()
    {
        Debug.Log("[Billing] restore: nothing to restore");
        onTransactionsRestored?.Invoke(true);
    }

    public static int GetPurchaseCount(string id) { return counts.TryGetValue(id, out int n) ? n : 0; }
    public static int GetPurchaseCount(PurchasableItem item) { return GetPurchaseCount(item.Id); }

    /// <summary>For a test only: what the store would report as bought.</summary>
    public static void SetPurchaseCountForTest(string id, int count) { counts[id] = count; }

    public static decimal GetCurrencyBalance(string currency)
    {
        return decimal.Parse(PlayerPrefs.GetString("unibill.balance." + currency, "0"), CultureInfo.InvariantCulture);
    }
    public static void CreditBalance(string currency, decimal amount)
    {
        SetBalance(currency, GetCurrencyBalance(currency) + amount);
        PlayerPrefs.Save();
    }
    public static bool DebitBalance(string currency, decimal amount)
    {
        decimal balance = GetCurrencyBalance(currency);
        if (balance < amount) return false;
        SetBalance(currency, balance - amount);
        PlayerPrefs.Save();
        return true;
    }

    static void SetBalance(string currency, decimal value)
    {
        PlayerPrefs.SetString("unibill.balance." + currency, value.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>Host: forget the bound handlers and items, as a new app start does.</summary>
    public static void Reset()
    {
        onBillerReady = null; onTransactionsRestored = null; onPurchaseCancelled = null; onPurchaseFailed = null;
        onPurchaseCompleteEvent = null; onPurchaseDeferred = null; onDownloadProgressedEvent = null;
        items = null;
    }
}
