// Stand-in for Unity IAP, the billing service: there is no store here, so every purchase is declined,
// unless a test's own call sets payNext, which pays for the next purchase only.
namespace UnityEngine.Purchasing
{
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        void ProcessPurchase(Product product);
        void OnPurchaseFailed(Product product, string reason);
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public class Product
    {
        public string id;
    }

    public class UnityPurchasing : IStoreController
    {
        public static bool payNext;
        IStoreListener listener;

        public static void Initialize(IStoreListener listener)
        {
            listener.OnInitialized(new UnityPurchasing { listener = listener });
        }

        public void InitiatePurchase(string productId)
        {
            var product = new Product { id = productId };
            if (payNext)
                listener.ProcessPurchase(product);
            else
                listener.OnPurchaseFailed(product, "unpaid");
            payNext = false;
        }
    }
}
