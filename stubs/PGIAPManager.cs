// Stand-in for the in-app billing plugin: logs each request and answers unpaid unless a test says otherwise.
using UnityEngine;

/// <summary>
/// A store item, by its number.
/// </summary>
public class PayItem
{
    public PayItem(int kItemId)
    {
    }
}

public class PGIAPManager
{
    public static PGIAPManager m_pIns = new PGIAPManager();

    public static event EventResultWithPayItemResult OnBillingStart;
    public static event EventResultWithPayItemResult OnBillingFinished;
    public static event EventResult OnRestoreFinished;
    public static event EventResultNoParam OnCannotConnectStore;

    /// <summary>
    /// Set only by a test: purchases succeed and a restore hands back item 1, the mystery gift.
    /// </summary>
    public bool m_bAnswerPaid;
    /// <summary>
    /// Set only by a test: BuyItemTrigger and RequestProductData raise OnCannotConnectStore and stop.
    /// </summary>
    public bool m_bStoreUnreachable;

    public void BuyItemTrigger(int kItem, EventResultWithPayItem kOnSuccess, EventResultWithPayItem kOnFail)
    {
        Debug.Log("PGIAPManager.BuyItemTrigger: " + kItem);
        if (m_bStoreUnreachable)
        {
            OnCannotConnectStore?.Invoke();
            return;
        }

        PayItem tItem = new PayItem(kItem);
        OnBillingStart?.Invoke(tItem, false);
        (m_bAnswerPaid ? kOnSuccess : kOnFail)?.Invoke(tItem);
        OnBillingFinished?.Invoke(tItem, m_bAnswerPaid);
    }

    public void RestoreProduct(EventResultWithPayItem kOnSuccess, EventResultWithPayItem kOnFail)
    {
        Debug.Log("PGIAPManager.RestoreProduct");
        OnRestoreFinished?.Invoke(m_bAnswerPaid ? "True" : "False");
        if (m_bAnswerPaid)
            kOnSuccess?.Invoke(new PayItem(1));
        else
            kOnFail?.Invoke(null);
    }

    public void RequestProductData()
    {
        Debug.Log("PGIAPManager.RequestProductData");
        if (m_bStoreUnreachable)
            OnCannotConnectStore?.Invoke();
    }
}
