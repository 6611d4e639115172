/*
 * Wraps Unity IAP: registers three consumable packs and one non-consumable product, starts store
 * initialization once, and routes successful purchases to per-product Action fields that other
 * code assigns. The controller and extension provider are static, so they outlive any one
 * instance, and buy and restore calls only log until OnInitialized has stored them. Every purchase
 * is reported to the store as complete right after its callback runs.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace CompleteProject
{
    public class CompletePurchaser : MonoBehaviour, IStoreListener
    {
        public Action firstPackPurcasedAction;
        public Action secondPackPurcasedAction;
        public Action thirdPackPurcasedAction;
        public Action noAdsPackPurchasedAction;

        /// <summary>
        /// Static so that a later instance's Start sees an existing controller and skips
        /// reinitialization.
        /// </summary>
        static IStoreController m_StoreController;
        static IExtensionProvider m_StoreExtensionProvider;

        /// <summary>
        /// Store product identifiers; they must match those configured in each store, and
        /// ProcessPurchase compares against these same fields.
        /// </summary>
        public static string ConsumablePack1 = "com.soltaza.maestromind.pack1";
        public static string ConsumablePack2 = "com.soltaza.maestromind.pack2";
        public static string ConsumablePack3 = "com.soltaza.maestromind.pack3";
        public static string NonConsumablePackNoAds = "com.soltaza.maestromind.noads";
        

        void Start()
        {
            if (m_StoreController == null)
            {
                InitializePurchasing();
            }
        }

        public void InitializePurchasing()
        {
            if (IsInitialized())
            {
                return;
            }
            // StandardPurchasingModule picks the store implementation for the current platform.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            builder.AddProduct(ConsumablePack1, ProductType.Consumable);
            builder.AddProduct(ConsumablePack2, ProductType.Consumable);
            builder.AddProduct(ConsumablePack3, ProductType.Consumable);
            builder.AddProduct(NonConsumablePackNoAds, ProductType.NonConsumable);

            
            // Initialization is asynchronous; the result arrives later through OnInitialized or
            // OnInitializeFailed on this object.
            UnityPurchasing.Initialize(this, builder);
        }


        private bool IsInitialized()
        {
            // Both are set together in OnInitialized, so either being null means initialization
            // has not succeeded yet.
            return (m_StoreController != null && m_StoreExtensionProvider != null);
        }


        public void BuyConsumablePack1()
        {
            BuyProductID(ConsumablePack1);
        }

        public void BuyConsumablePack2()
        {
            BuyProductID(ConsumablePack2);
        }

        public void BuyConsumablePack3()
        {
            BuyProductID(ConsumablePack3);
        }

        public void BuyNonConsumablePackNoAds()
        {
            BuyProductID(NonConsumablePackNoAds);
        }

        void BuyProductID(string productId)
        {
            if (IsInitialized())
            {
                Product product = m_StoreController.products.WithID(productId);

                // WithID returns null for an identifier not registered in the builder, and
                // availableToPurchase is false when the store did not offer the product.
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // The outcome arrives later through ProcessPurchase or OnPurchaseFailed.
                    m_StoreController.InitiatePurchase(product);
                }
                else
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            else
            {
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }

        public void RestorePurchases()
        {
            if (!IsInitialized())
            {
                 Debug.Log("RestorePurchases FAIL. Not initialized.");
                return;
            }


            // Only iOS and macOS players take the restore path; other platforms just log.
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                Debug.Log("RestorePurchases started ...");


                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                // The bool only reports whether the restore request finished; restored products
                // arrive through ProcessPurchase like new purchases.
                apple.RestoreTransactions((result) => {
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                });
            }
            else
            {
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }


        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            Debug.Log("OnInitialized: PASS");
            m_StoreController = controller;
            m_StoreExtensionProvider = extensions;
        }


        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }


        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // Ordinal comparison matches identifiers character by character, with no culture rules
            // or case folding.
            if (String.Equals(args.purchasedProduct.definition.id, ConsumablePack1, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                // A null action means no listener is attached; the purchase is still completed
                // below.
                if (firstPackPurcasedAction != null)
                {
                    firstPackPurcasedAction();
                }
            } else if (String.Equals(args.purchasedProduct.definition.id, ConsumablePack2, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                if (secondPackPurcasedAction != null)
                {
                    secondPackPurcasedAction();
                }
            } else if (String.Equals(args.purchasedProduct.definition.id, ConsumablePack3, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                if (thirdPackPurcasedAction != null)
                {
                    thirdPackPurcasedAction();
                }
            } else if (String.Equals(args.purchasedProduct.definition.id, NonConsumablePackNoAds, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                if (noAdsPackPurchasedAction != null)
                {
                    noAdsPackPurchasedAction();
                }
            }
            else
            {
                Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            }
            
            // Returning Complete tells the store to finish the transaction at once, so it is not
            // delivered again even when no action was assigned or the identifier was unrecognized.
            return PurchaseProcessingResult.Complete;
        }


        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {

            // Logs storeSpecificId, which can differ from the definition.id compared elsewhere.
            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        }
    }
}
