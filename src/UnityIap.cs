/*
 * Wraps Unity Purchasing for one non-consumable product, RemoveAdsKey. The first instance becomes
 * Instance in Awake and starts the store in Start. OnInitialized saves the controller and
 * extension provider in static fields, which IsInitialized checks. BuyProductID lets through one
 * request at a time through _isRequesting, which ProcessPurchase or OnPurchaseFailed clears.
 * Results reach callers only through the OnPurchasingComplete and OnRestoreComplete delegates.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

public class UnityIap : MonoBehaviour, IStoreListener {

	public const string RemoveAdsKey = "no_ads";

	public static UnityIap Instance;

	/// <summary>
	/// Receives the purchased product's ID and may be null when nothing subscribed, which
	/// ProcessPurchase checks.
	/// </summary>
	public System.Action<string> OnPurchasingComplete;

	public System.Action<List<string>> OnRestoreComplete;
	// The Unity Purchasing system.
	private static IStoreController m_StoreController;
	// The store-specific Purchasing subsystems.
	private static IExtensionProvider m_StoreExtensionProvider;
	/// <summary>
	/// Blocks further BuyProductID calls until the store reports success or failure; if neither
	/// callback ever comes, later buys are ignored.
	/// </summary>
	private bool _isRequesting;

	void Awake() {
		// Later copies are disabled, not destroyed, so their Start never runs and Instance stays
		// the first one.
		if (Instance != null) {
			this.enabled = false;
			return;
		}
		Instance = this;
	}

	void Start () 
	{
		// The static fields outlive this instance, so once the store is up a later instance skips
		// initialization.
		if (m_StoreController == null)
		{
			// Begin to configure our connection to Purchasing
			InitializePurchasing(); 
		}
	}


	#region 
	public void InitializePurchasing() 
	{
		if (IsInitialized())
		{
			return;
		}

		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		builder.AddProduct (RemoveAdsKey, ProductType.NonConsumable);
		UnityPurchasing.Initialize(this, builder);
	}


	#region Buy 
	/// <summary>
	/// All three buy methods do the same thing; the product type comes from the builder, where only
	/// RemoveAdsKey is registered.
	/// </summary>
	public void BuyConsumable(string id) 
	{
		BuyProductID(id);
	}

	public void BuyNonConsumable(string id) 
	{
		BuyProductID(id);
	}

	public void BuySubscription(string id) 
	{
		BuyProductID(id);
	}

	void BuyProductID(string productId)
	{
		if (_isRequesting) {
			return;
		}
		// Set before the checks; each failure branch below clears it again.
		_isRequesting = true;
		print ("productId: " + productId);

		if (IsInitialized())
		{
			Product product = m_StoreController.products.WithID(productId);

			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				m_StoreController.InitiatePurchase(product);
			}
			else
			{
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				_isRequesting = false;
			}
		}
		else
		{
			Debug.Log("BuyProductID FAIL. Not initialized.");
			_isRequesting = false;
		}
	}




	// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
	// Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
	public void RestorePurchases()

	{
		if (!IsInitialized())
		{
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// Only iOS and macOS run a restore; on other platforms OnRestoreComplete is never called.
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			Debug.Log("RestorePurchases started ...");
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			apple.RestoreTransactions((result) => {
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
				if (result && OnRestoreComplete != null) {
					// Called only when the restore succeeded, with the IDs of every configured
					// product that has a receipt.
					OnRestoreComplete (m_StoreController.products.all.ToList().Where (s => s.hasReceipt).Select (s => s.definition.id).ToList());
				}
			});
		}
		else
		{
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	#endregion



	private bool IsInitialized()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}
	#endregion



	#region IStoreListener

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("OnInitialized: PASS");
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
	}


	/// <summary>
	/// Failure is only logged; the store fields stay null, so every later buy or restore fails as
	/// not initialized.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}


	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) 
	{
		if (OnPurchasingComplete != null) {
			OnPurchasingComplete (args.purchasedProduct.definition.id);
		}
		_isRequesting = false;
		// Complete marks the purchase as finished even when no listener was attached to
		// OnPurchasingComplete.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
		_isRequesting = false;
	}
	#endregion
}
