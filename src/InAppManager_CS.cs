/*
 * Wraps Unity IAP for non-consumable products. Start registers every entry of productIds and
 * begins initialization, and the store's callbacks then fill in the controller and extensions.
 * IsInitialized turns true on success or failure, but prices and purchases need the controller:
 * without it, GetPrice gives an empty string and BuyProductID only logs. A completed purchase is
 * passed by product id to the MyScrollManager_CS given through SetMyScrollManager, and a failed
 * one is reported to it too, so that manager must be set before either callback arrives.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class InAppManager_CS : MonoBehaviour, IStoreListener {

	public string[] productIds = new string[0];

	private MyScrollManager_CS myScrollManager;
	private IStoreController controller;
	private IExtensionProvider extensions;
	private bool initialized = false;

	public static InAppManager_CS instance = null;

	public static InAppManager_CS Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType (typeof (InAppManager_CS)) as InAppManager_CS;

				if (instance != null) {
					DontDestroyOnLoad (instance.gameObject);
				}
			}
			return instance;
		}
	}

	/// <summary>
	/// The first instance to wake becomes the shared one and survives scene loads, while a later
	/// copy destroys its own object. Instance searches the scene if no copy has woken yet.
	/// </summary>
	void Awake () {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (this);
		} else {
			if (this != instance) {
				Destroy (gameObject);
			}
		}
	}

	void Start () {
		if (!initialized) {
			ConfigurationBuilder builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());
			for (int i = 0; i < productIds.Length; i++) {
				builder.AddProduct (productIds [i], ProductType.NonConsumable);
			}
			UnityPurchasing.Initialize (this, builder);
		}
	}

	public void SetMyScrollManager (MyScrollManager_CS managerRec) {
		myScrollManager = managerRec;
	}

	// true once the store has answered, even with a failure
	public bool IsInitialized () {
		return initialized;
	}

	public string GetPrice (string idRec) {
		if (controller != null) {
			Product product = controller.products.WithID (idRec);
			if (product != null) {
				return product.metadata.localizedPriceString;
			}
		}
		return string.Empty;
	}

	public void BuyProductID (string idRec) {
		if (controller == null) {
			Debug.Log ("BuyProductID FAIL. Store not initialized: " + idRec);
			return;
		}
		Product product = controller.products.WithID (idRec);
		if (product != null && product.availableToPurchase) {
			controller.InitiatePurchase (product);
		} else {
			Debug.Log ("BuyProductID FAIL. Product not found or not available: " + idRec);
		}
	}

	public void RestorePurchases () {
		if (extensions == null) {
			Debug.Log ("RestorePurchases FAIL. Store not initialized");
			return;
		}
		// Uses the Apple extension. The callback only logs the outcome, and restored products
		// arrive through ProcessPurchase.
		extensions.GetExtension <IAppleExtensions> ().RestoreTransactions (resultRec => Debug.Log ("RestorePurchases: " + resultRec));
	}

	public void OnInitialized (IStoreController controllerRec, IExtensionProvider extensionsRec) {
		controller = controllerRec;
		extensions = extensionsRec;
		initialized = true;
	}

	public void OnInitializeFailed (InitializationFailureReason errorRec) {
		Debug.Log ("OnInitializeFailed: " + errorRec);
		initialized = true;
	}

	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs argsRec) {
		myScrollManager.PurchaseOk (argsRec.purchasedProduct.definition.id);
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed (Product productRec, PurchaseFailureReason reasonRec) {
		Debug.Log ("OnPurchaseFailed: " + productRec.definition.id + ", " + reasonRec);
		myScrollManager.PurchaseNo ();
	}
}
