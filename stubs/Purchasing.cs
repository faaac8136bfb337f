// Stand-in for Unity IAP's codeless store (UnityEngine.Purchasing): no billing service. Products and
// prices are those the start adds; a purchase asked through an IAPButton answers unpaid (failed)
// unless a test has set pays.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public class ProductMetadata
    {
        public string localizedPriceString;
    }

    public class Product
    {
        public ProductMetadata metadata;
    }

    public class CodelessIAPStoreListener
    {
        /// <summary>Only a test sets it: purchases are then paid.</summary>
        public static bool pays;
        readonly Dictionary<string, Product> products = new Dictionary<string, Product>();

        public static CodelessIAPStoreListener Instance { get; } = new CodelessIAPStoreListener();

        public void AddProduct(string id, string price) => products[id] = new Product { metadata = new ProductMetadata { localizedPriceString = price } };

        public Product GetProduct(string productID) => products.TryGetValue(productID, out Product p) ? p : null;

        internal void InitiatePurchase(IAPButton button)
        {
            Product product = GetProduct(button.productId);
            Engine.events.Add("purchase " + button.productId + (pays ? " paid" : " failed"));
            if (pays)
                button.onPurchaseComplete.Invoke(product);
            else
                button.onPurchaseFailed.Invoke(product, PurchaseFailureReason.PaymentDeclined);
        }
    }

    /// <summary>A purchase button: its Button's click asks the store for productId.</summary>
    public class IAPButton : MonoBehaviour
    {
        public string productId;
        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();
        public OnPurchaseFailedEvent onPurchaseFailed = new OnPurchaseFailedEvent();

        void Start() => GetComponent<Button>().onClick.AddListener(PurchaseProduct);

        void PurchaseProduct() => CodelessIAPStoreListener.Instance.InitiatePurchase(this);

        public class OnPurchaseCompletedEvent : UnityEvent<Product>
        {
        }

        public class OnPurchaseFailedEvent : UnityEvent<Product, PurchaseFailureReason>
        {
        }
    }
}
