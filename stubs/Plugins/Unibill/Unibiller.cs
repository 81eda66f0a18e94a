// Stand-in for the Unibill billing plug-in: no store is reached, so purchases fail (unpaid) unless a test sets TestPayNextPurchase.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum PurchaseType
{
    Consumable,
    NonConsumable,
    Subscription
}

public class PurchasableItem
{
    public string Id { get; private set; }
    public PurchaseType PurchaseType { get; private set; }

    public PurchasableItem(string id, PurchaseType purchaseType)
    {
        Id = id;
        PurchaseType = purchaseType;
    }
}

public static class Unibiller
{
    /// <summary>
    /// Test-facing: makes the next purchase succeed, then clears itself.
    /// </summary>
    public static bool TestPayNextPurchase;

    public static event Action<PurchasableItem> onPurchaseComplete;
    public static event Action<PurchasableItem> onPurchaseFailed;

    /// <summary>
    /// Raised when a restore finishes; this stand-in restores nothing.
    /// </summary>
    public static event Action<bool> onTransactionsRestored;

    private static List<PurchasableItem> items = new List<PurchasableItem>();
    private static Dictionary<string, int> purchaseCounts = new Dictionary<string, int>();

    public static bool Initialised { get; private set; }

    /// <summary>
    /// The items the game has asked to buy (there is no store catalogue).
    /// </summary>
    public static PurchasableItem[] AllPurchasableItems
    {
        get { return items.ToArray(); }
    }

    public static void Initialise()
    {
        Initialised = true;
    }

    public static PurchasableItem GetPurchasableItemById(string id)
    {
        return items.Find(item => item.Id == id);
    }

    public static int GetPurchaseCount(PurchasableItem item)
    {
        int count;
        purchaseCounts.TryGetValue(item.Id, out count);
        return count;
    }

    public static void initiatePurchase(string id, string developerPayload)
    {
        PurchasableItem item = GetPurchasableItemById(id);
        if (item == null)
        {
            item = new PurchasableItem(id, PurchaseType.Consumable);
            items.Add(item);
        }
        if (!TestPayNextPurchase)
        {
            Debug.Log("Unibiller: purchase of " + id + " failed (no store)");
            if (onPurchaseFailed != null)
            {
                onPurchaseFailed(item);
            }
            return;
        }
        TestPayNextPurchase = false;
        purchaseCounts[id] = GetPurchaseCount(item) + 1;
        if (onPurchaseComplete != null)
        {
            onPurchaseComplete(item);
        }
    }

    public static void restoreTransactions()
    {
        if (onTransactionsRestored != null)
        {
            onTransactionsRestored(true);
        }
    }
}

/// <summary>
/// The component on the "Unibill" prefab: it starts the biller.
/// </summary>
public class UnibillDemo : MonoBehaviour
{
    void Awake()
    {
        Unibiller.Initialise();
    }
}
