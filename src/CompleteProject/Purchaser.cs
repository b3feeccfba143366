using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

namespace CompleteProject
{
	// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        /// <summary>
        /// Both references are static, so one successful initialization is shared by every
        /// Purchaser instance and survives scene changes; Start relies on this to avoid
        /// initializing twice.
        /// </summary>
        public static IStoreController m_StoreController;          // The Unity Purchasing system.
        public static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

        // Product identifiers for all products capable of being purchased: 
        // "convenience" general identifiers for use with Purchasing, and their store-specific identifier 
        // counterparts for use with and outside of Unity Purchasing. Define store-specific identifiers 
        // also on each platform's publisher dashboard (iTunes Connect, Google Play Developer Console, etc.)

        // General product identifiers for the consumable products.
        // Use these handles in the code to reference which product to purchase. Also use these values 
        // when defining the Product Identifiers on the store.
        
		private static string kProductIDConsumable_a =  		"50_emeralds";
		private static string kProductIDConsumable_b =  		"100_emerald";
		private static string kProductIDConsumable_c =  		"200_emerald";
		private static string kProductIDConsumable_d =  		"500_emerald";
		private static string kProductIDConsumable_e =  		"1000_emerald";
		
		/// <summary>
		/// The general identifiers are the keys that ValidPurchase compares against with ordinal,
		/// case-sensitive equality, so renaming one here changes which grant branch a purchase
		/// reaches.
		/// </summary>
		private static string kProductIDConsumable_f =  		"promo_200";
		private static string kProductIDConsumable_g =  		"no_ads";


        // Apple App Store-specific product identifier.
		private static string kProductNameAppleConsumable = 	"diamond_1";

        // Google Play Store-specific product identifiers.
		private static string kProductNameGooglePlayConsumable_a = 	"50_emeralds";
		private static string kProductNameGooglePlayConsumable_b = 	"100_emerald";
		private static string kProductNameGooglePlayConsumable_c = 	"200_emerald";
		private static string kProductNameGooglePlayConsumable_d = 	"500_emerald";
		private static string kProductNameGooglePlayConsumable_e = 	"1000_emerald";
		
		/// <summary>
		/// Each Google Play identifier equals its general identifier, so the same string names the
		/// product in code and on the Play dashboard.
		/// </summary>
		private static string kProductNameGooglePlayConsumable_f = 	"promo_200";
		private static string kProductNameGooglePlayConsumable_g = 	"no_ads";
		
		GameSettingsScript settings;
		
        void Awake()
        {
            // Awake throws if no "_GameSettings" object with a GameSettingsScript exists, and
            // every grant in ValidPurchase writes through this reference.
            settings = GameObject.Find ("_GameSettings").GetComponent<GameSettingsScript>();
        }
        
        void Start()
        {
            // If we haven't set up the Unity Purchasing reference
            if (m_StoreController == null)
            {
                // Begin to configure our connection to Purchasing
                InitializePurchasing();
            }
        }
        
        /// <summary>
        /// Safe to call repeatedly: it returns early once both store references are set. Until
        /// OnInitialized runs asynchronously, they stay null and purchases are refused.
        /// </summary>
        public void InitializePurchasing() 
        {
            // If we have already connected to Purchasing ...
            if (IsInitialized())
            {
                // ... we are done here.
                return;
            }
            
            // Create a builder, first passing in a suite of Unity provided stores.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            
            // Add a product to sell / restore by way of its identifier, associating the general identifier
            // with its store-specific identifiers.
            builder.AddProduct(kProductIDConsumable_a, ProductType.Consumable, new IDs()
            {
                { kProductNameAppleConsumable, AppleAppStore.Name },
                { kProductNameGooglePlayConsumable_a, GooglePlay.Name },
            });
            
            builder.AddProduct(kProductIDConsumable_b, ProductType.Consumable, new IDs()
            {
                { kProductNameAppleConsumable, AppleAppStore.Name },
                { kProductNameGooglePlayConsumable_b, GooglePlay.Name },
            });
            
            builder.AddProduct(kProductIDConsumable_c, ProductType.Consumable, new IDs()
            {
                { kProductNameAppleConsumable, AppleAppStore.Name },
                { kProductNameGooglePlayConsumable_c, GooglePlay.Name },
            });
            
            builder.AddProduct(kProductIDConsumable_d, ProductType.Consumable, new IDs()
            {
                { kProductNameAppleConsumable, AppleAppStore.Name },
                { kProductNameGooglePlayConsumable_d, GooglePlay.Name },
            });
            
            builder.AddProduct(kProductIDConsumable_e, ProductType.Consumable, new IDs()
            {
                { kProductNameAppleConsumable, AppleAppStore.Name },
                { kProductNameGooglePlayConsumable_e, GooglePlay.Name },
            });
            
            builder.AddProduct(kProductIDConsumable_f, ProductType.Consumable, new IDs()
            {
                { kProductNameAppleConsumable, AppleAppStore.Name },
                { kProductNameGooglePlayConsumable_f, GooglePlay.Name },
            });
            
            // "no_ads" is registered like the others; its grant is the PlayerPrefs flag set in
            // ValidPurchase.
            builder.AddProduct(kProductIDConsumable_g, ProductType.Consumable, new IDs()
            {
                { kProductNameAppleConsumable, AppleAppStore.Name },
                { kProductNameGooglePlayConsumable_g, GooglePlay.Name },
            });
            
            // Kick off the remainder of the set-up with an asynchrous call, passing the configuration 
            // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }
        
        /// <summary>
        /// Both references must be set. A failed initialization leaves them null, so every later
        /// buy or restore logs "Not initialized" and does nothing.
        /// </summary>
        private bool IsInitialized()
        {
            // Only say we are initialized if both the Purchasing references are set.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

		/// <summary>
		/// BuyConsumable and BuyNonConsumable behave the same; the product type comes from how the
		/// id was registered in InitializePurchasing.
		/// </summary>
		public void BuyConsumable(string id)
		{
			BuyProductID(id);
		}
		
		public void BuyNonConsumable(string id)
		{
			BuyProductID(id);
		}
		
        public void BuySubscription()
        {
        }
		
        /// <summary>
        /// productId must be a general identifier. WithID returns null for an unknown id, which is
        /// logged as a look-up failure rather than thrown.
        /// </summary>
        void BuyProductID(string productId)
        {
            // Any exception from the store is caught and logged, so a bad purchase call never
            // propagates to the UI that triggered it.
            try
            {
                // If Purchasing has been initialized ...
                if (IsInitialized())
                {
                    // ... look up the Product reference with the general product identifier and the Purchasing 
                    // system's products collection.
                    Product product = m_StoreController.products.WithID(productId);
                    
                    // If the look up found a product for this device's store and that product is ready to be sold ... 
                    if (product != null && product.availableToPurchase)
                    {
                        Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                        // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                        // asynchronously.
                        m_StoreController.InitiatePurchase(product);
                    }
                    // Otherwise ...
                    else
                    {
                        // ... report the product look-up failure situation  
                        Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                    }
                }
                // Otherwise ...
                else
                {
                    // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                    // retrying initiailization.
                    Debug.Log("BuyProductID FAIL. Not initialized.");
                }
            }
            catch (Exception e)
            {
                // ... report any unexpected failure during the purchase attempt.
                Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
            }
        }
        
        
        // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
        // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
        public void RestorePurchases()
        {
            // If Purchasing has not yet been set up ...
            if (!IsInitialized())
            {
                // ... report the situation and stop restoring. Conside waiting longer or retrying initialization.
                Debug.Log("RestorePurchases FAIL. Not initialized.");
                return;
            }
            
            // If we are running on an Apple device ... 
            if (Application.platform == RuntimePlatform.IPhonePlayer || 
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                // ... begin restoring purchases
                Debug.Log("RestorePurchases started ...");
                
                // Fetch the Apple store-specific subsystem.
                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                apple.RestoreTransactions((result) => {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                    // no purchases are available to be restored.
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                });
            }
            // Otherwise ...
            else
            {
                // We are not running on an Apple device. No work is necessary to restore purchases.
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }
        
        
        //  
        // --- IStoreListener
        //
        
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Purchasing has succeeded initializing. Collect our Purchasing references.
            
            // Overall Purchasing system, configured with products for this application.
            m_StoreController = controller;
            // Store specific subsystem, for accessing device-specific store features.
            m_StoreExtensionProvider = extensions;
        }
        
        
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }

        /// <summary>
        /// Rewards are granted synchronously before returning Complete, so the store considers the
        /// transaction finished. If the process dies after this return but before the currency is
        /// persisted, the store will not redeliver the purchase.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            ValidPurchase(e);
			
            // Return a flag indicating whether this product has completely been received, or if the application needs 
            // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
            // saving purchased products to the cloud, and when that save is delayed. 
            return PurchaseProcessingResult.Complete;
        }
		
		// Returns true if 'value' is one of the known product identifiers
		bool OneOfThem (string value) {
			return value == kProductIDConsumable_a || 
				value == kProductIDConsumable_b ||
					value == kProductIDConsumable_c ||
					value == kProductIDConsumable_d ||
					value == kProductIDConsumable_e ||
					value == kProductIDConsumable_f ||
					value == kProductIDConsumable_g;
		}
		
		/// <summary>
		/// Reward table: 50_emeralds gives 50 emeralds, 100_emerald gives 120, 200_emerald gives
		/// 250, 500_emerald gives 250 emeralds plus 5000 gold, 1000_emerald gives 1400, promo_200
		/// gives 200 emeralds plus 3000 gold, and no_ads sets the no_ads flag. The overload taking
		/// a string must stay in step with this one.
		/// </summary>
		public void ValidPurchase(PurchaseEventArgs args)
		{
			// A consumable product has been purchased by this user.
            if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_a, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                // The consumable item has been successfully purchased, add 50 emeralds.
				settings.emerald += 50;
            }
            
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_b, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                // The consumable item has been successfully purchased, add 120 emeralds.
				settings.emerald += 120;

				print ("120");
            }
            
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_c, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                // The consumable item has been successfully purchased, add 250 emeralds.
				settings.emerald += 250;

				print ("250");
            }
            
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_d, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                // The consumable item has been successfully purchased, add 250 emeralds and 5000 gold.
				settings.emerald += 250;
				settings.gold += 5000;

				print ("250 + gold");
            }
            
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_e, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                // The consumable item has been successfully purchased, add 1400 emeralds.
				settings.emerald += 1400;

				print ("1400");
            }
            
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_f, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                // The consumable item has been successfully purchased, add 200 emeralds and 3000 gold.
				settings.emerald += 200;
				settings.gold += 3000;
            }
			
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_g, StringComparison.Ordinal))
            {
				PlayerPrefs.SetInt ("no_ads", 1);
            }
			
            // This flag is written for every call, including an id that matches no branch and
            // grants nothing.
            PlayerPrefs.SetInt ("purchase_done", 1);
			
			print ("purschase valid");
		}
				
		
        /// <summary>
        /// The log shows the store-specific id, not the general id used everywhere else.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
            // this reason with the user to guide their troubleshooting actions.
            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        }

		/// <summary>
		/// Applies the same grants as the PurchaseEventArgs overload, but from a bare general
		/// identifier, for callers that have no store event.
		/// </summary>
		public void ValidPurchase(string args)
		{
			Debug.Log (args);
			
			// A consumable product has been purchased by this user.
            if (String.Equals(args, kProductIDConsumable_a, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args));
                // The consumable item has been successfully purchased, add 50 emeralds.
				settings.emerald += 50;
            }
            
            else if (String.Equals(args, kProductIDConsumable_b, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args));
                // The consumable item has been successfully purchased, add 120 emeralds.
				settings.emerald += 120;

				print ("120");
            }
            
            else if (String.Equals(args, kProductIDConsumable_c, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args));
                // The consumable item has been successfully purchased, add 250 emeralds.
				settings.emerald += 250;

				print ("250");
            }
            
            else if (String.Equals(args, kProductIDConsumable_d, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args));
                // The consumable item has been successfully purchased, add 250 emeralds and 5000 gold.
				settings.emerald += 250;
				settings.gold += 5000;

				print ("250 + gold");
            }
            
            else if (String.Equals(args, kProductIDConsumable_e, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args));
                // The consumable item has been successfully purchased, add 1400 emeralds.
				settings.emerald += 1400;

				print ("1400");
            }
            
            else if (String.Equals(args, kProductIDConsumable_f, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args));
                // The consumable item has been successfully purchased, add 200 emeralds and 3000 gold.
				settings.emerald += 200;
				settings.gold += 3000;
            }
			
            else if (String.Equals(args, kProductIDConsumable_g, StringComparison.Ordinal))
            {
				PlayerPrefs.SetInt ("no_ads", 1);
            }
			
            // Set even when args matches no known product.
            PlayerPrefs.SetInt ("purchase_done", 1);
			
			print ("purschase valid");
		}

    }
}
