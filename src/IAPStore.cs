/*
 * Creates one shared listener on first use. Whenever the store is neither ready nor already being
 * asked, it registers the four consumable packs and starts Unity IAP initialization. A failed
 * start clears asking, so the next getInstance call tries again. OnInitialized keeps the
 * controller and enables buyDiamon. ProcessPurchase finds the bought id in PRODUCTS, adds the
 * DIAMONS amount at the same index, then saves the user data.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The store listener: asks the store for the diamond packs until it answers, starts a purchase and
/// credits the diamonds of a completed one.
/// </summary>
public class IAPStore : IStoreListener {
	/// <summary>
	/// PRODUCTS and DIAMONS are parallel arrays: diamon_550 sits at index 1, so it credits
	/// DIAMONS[1], which is 550.
	/// </summary>
	public static readonly string[] PRODUCTS = { "diamon_100", "diamon_550", "diamon_1200", "diamon_2500" };
	public static readonly int[] DIAMONS = { 100, 550, 1200, 2500 };
	static IAPStore instance;
	public IStoreController m_Controller;
	public bool success;
	/// <summary>
	/// Only a failed initialization resets asking, so it stops a second initialization starting
	/// while one is pending.
	/// </summary>
	bool asking;

	public static IAPStore getInstance () {
		if (instance == null) {
			instance = new IAPStore ();
		}
		if (!instance.success && !instance.asking) {
			instance.asking = true;
			ConfigurationBuilder builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());
			foreach (string id in PRODUCTS) {
				builder.AddProduct (id, ProductType.Consumable);
			}
			UnityPurchasing.Initialize (instance, builder);
		}
		return instance;
	}

	public void buyDiamon (int index) {
		// Until OnInitialized has run, m_Controller is unset and this call does nothing.
		if (success) {
			m_Controller.InitiatePurchase (m_Controller.products.all [index]);
		}
	}

	public void OnInitialized (IStoreController controller, IExtensionProvider extensions) {
		m_Controller = controller;
		success = true;
	}

	public void OnInitializeFailed (InitializationFailureReason error) {
		asking = false;
		Debug.Log ("Store not ready: " + error);
	}

	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e) {
		int diamon = DIAMONS [System.Array.IndexOf (PRODUCTS, e.purchasedProduct.definition.id)];
		UserModel.diamon += diamon;
		UserModel.saveData ();
		Debug.Log ("Bought " + diamon + " diamonds");
		// Complete is returned only after the diamonds have been added and saved.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed (Product product, PurchaseFailureReason reason) {
		Debug.Log ("Purchase failed: " + product.definition.id + " " + reason);
	}
}
