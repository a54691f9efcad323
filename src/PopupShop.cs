using System;
using System.Text.RegularExpressions;
using weldarel.util;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// Shop popup that hides its product slots until the IAP store reports success. It then fills each
/// slot once from the store's product metadata. A slot's buy button passes its index back to the
/// store.
/// </summary>
public class PopupShop : ADownload {
	public DiamonProduct[] lstProduct;
	private bool initHUD = false;
	public Text labelDiamon;
	private int diamonBuy;
	
	void Start () {
		// diamonBuy is loaded here but is not read again in this class.
		diamonBuy = PlayerPrefs.GetInt ("BuyDiamon", 0);
		for (int i = 0; i < lstProduct.Length; i++) {
			lstProduct[i].gameObject.SetActive(false);
		}
	}

	void Update () {
		// Polled every frame; initHUD makes the fill happen only once, on the first frame after
		// the store is ready.
		if (IAPStore.getInstance().success && !initHUD) {
			for (int i = 0; i < lstProduct.Length; i++) {
				lstProduct[i].gameObject.SetActive(true);
			}
			initHUD = true;
			// Slots are paired with products by position, so lstProduct needs at least as many
			// entries as products.all, or indexing past its end throws.
			for (int i = 0; i < IAPStore.getInstance().m_Controller.products.all.Length; i ++) {
				Product product = IAPStore.getInstance().m_Controller.products.all[i];
				Debug.Log(string.Join(" - ", new []{product.metadata.localizedTitle, product.metadata.localizedDescription, product.metadata.isoCurrencyCode, product.metadata.localizedPrice.ToString(), product.metadata.localizedPriceString }));
				lstProduct[i].labelTitle.text = IAPStore.getInstance().m_Controller.products.all[i].metadata.localizedTitle;
				lstProduct[i].labelPrice.text = IAPStore.getInstance().m_Controller.products.all[i].metadata.localizedPriceString;
				// The first run of digits in the title becomes the diamond count; "500 Gems" gives
				// "500", and a title with no digits gives an empty string.
				lstProduct [i].labelDiamon.text = Regex.Match(IAPStore.getInstance().m_Controller.products.all[i].metadata.localizedTitle.Trim(), @"\d+").Value;
				// This index is what buyDiamon later hands to IAPStore.
				lstProduct[i].index = i;
			}

		}
	}

	public void buyDiamon(int index) {
		IAPStore.getInstance ().buyDiamon (index);
	}
	
	public void close() {
		Destroy(gameObject);
	}
}
