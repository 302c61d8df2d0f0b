/*
 * Connects the menu to the purchasing service: Start registers this listener, OnInitialized keeps
 * the store controller, and BuyProduct saves the success event and starts the purchase. The store
 * answers with ProcessPurchase, which fires the saved event, or OnPurchaseFailed, which only logs;
 * BuyProduct needs Start to have run first.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;

// The store's listener.
public class GOIAP : MonoBehaviour, IStoreListener
{
    IStoreController controller;
    UnityEvent onSuccess;

    void Start()
    {
        UnityPurchasing.Initialize(this);
    }

    public void OnInitialized(IStoreController controller)
    {
        this.controller = controller;
    }

    public void BuyProduct(string sku, UnityEvent onSuccess)
    {
        this.onSuccess = onSuccess;
        controller.InitiatePurchase(sku);
    }

    public void ProcessPurchase(Product product)
    {
        onSuccess.Invoke();
    }

    public void OnPurchaseFailed(Product product, string reason)
    {
        Debug.Log("Purchase of " + product.id + " failed: " + reason);
    }
}
