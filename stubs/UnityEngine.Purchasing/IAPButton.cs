// Stand-in for Unity IAP's IAPButton and Product: a click asks the store for the product, and the store answers unpaid
// unless a test's own call has approved the next purchase.
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
    public class Product
    {
        public Product(string id)
        {
            this.id = id;
        }

        public string id { get; }
    }

    public class IAPButton : MonoBehaviour
    {
        internal static bool approveNext;

        public class OnPurchaseCompletedEvent : UnityEvent<Product>
        {
        }

        public string productId;
        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();

        /// <summary>For tests only: the store approves the next purchase asked for.</summary>
        public static void ApproveNextPurchaseForTest()
        {
            approveNext = true;
        }

        void Start()
        {
            GetComponent<Button>().onClick.AddListener(PurchaseProduct);
        }

        void PurchaseProduct()
        {
            if (!enabled)
                return;
            Debug.Log("Purchase asked: " + productId + (approveNext ? " (approved)" : " (unpaid)"));
            if (approveNext)
            {
                approveNext = false;
                onPurchaseComplete.Invoke(new Product(productId));
            }
        }
    }
}
