/*
 * Registers the shop and free-gift prefabs and fills the store listing for the diamond packs. The
 * shop gets one row per entry of prices. Each row's DiamonProduct is wired from its labels, and
 * the store product at the same index gets a title, description and price. Label fields are read
 * back by child order, so the order in which labels are created decides which field gets which
 * Text.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace Host
{
	/// <summary>The shop and free-gift prefabs, and what the store console lists for the diamond packs.</summary>
	public static class ServicesBuilder
	{
		/// <summary>
		/// Prices are listed by pack index. The length sets how many rows and store entries there
		/// are, and IAPStore.PRODUCTS and DIAMONS are read at the same indices.
		/// </summary>
		static readonly decimal[] prices = { 0.99m, 4.99m, 9.99m, 19.99m };

		public static void Register()
		{
			GameObject shop = Engine.UIPrefab("PopupShop");
			GameObject[] rows = new GameObject[prices.Length];
			for (int i = 0; i < rows.Length; i++)
			{
				rows[i] = Scenes.UI(shop, "Pack" + i);
				// GetComponentsInChildren returns these in creation order: Title, Price, Diamon.
				foreach (string label in new[] { "Title", "Price", "Diamon" }) Scenes.UI(rows[i], label).AddComponent<Text>();
			}
			Scenes.UI(shop, "Diamon").AddComponent<Text>();
			PopupShop popup = shop.AddComponent<PopupShop>();
			// Find looks only at direct children, so it returns the shop's own Diamon, not a pack
			// row's.
			popup.labelDiamon = shop.transform.Find("Diamon").GetComponent<Text>();
			popup.lstProduct = new DiamonProduct[rows.Length];
			for (int i = 0; i < rows.Length; i++)
			{
				DiamonProduct row = popup.lstProduct[i] = rows[i].AddComponent<DiamonProduct>();
				Text[] labels = rows[i].GetComponentsInChildren<Text>();
				row.labelTitle = labels[0]; row.labelPrice = labels[1]; row.labelDiamon = labels[2];
				// For example, pack 0 is listed at 0.99 USD, shown as "$0.99".
				StoreListing.products[IAPStore.PRODUCTS[i]] = new ProductMetadata { localizedTitle = IAPStore.DIAMONS[i] + " Diamonds", localizedDescription = "A pack of diamonds", isoCurrencyCode = "USD", localizedPrice = prices[i], localizedPriceString = "$" + prices[i] };
			}
			Resources.Register("Prefabs/Panel/PopupShop", shop);

			GameObject cell = Engine.UIPrefab("CellFreeGift");
			Scenes.UI(cell, "Icon").AddComponent<Image>();
			foreach (string label in new[] { "Name", "Time" }) Scenes.UI(cell, label).AddComponent<Text>();
			Scenes.UI(Scenes.UI(cell, "Button"), "Text").AddComponent<Text>();
			CellFreeGift c = cell.AddComponent<CellFreeGift>();
			Text[] texts = cell.GetComponentsInChildren<Text>();
			// The order is depth-first: Name, Time, then the button's Text.
			c.txtName = texts[0]; c.txtTime = texts[1]; c.txtBtn = texts[2];
			// Icon is the cell's only Image.
			c.imgIcon = cell.GetComponentInChildren<Image>();
			c.sprIcon = new[] { new Sprite { name = "IconFacebook" }, new Sprite { name = "IconInvite" }, new Sprite { name = "IconVideo" } };
			Resources.Register("Prefabs/Panel/CellFreeGift", cell);

			GameObject panel = Engine.UIPrefab("PanelFreeGift");
			GameObject content = Scenes.UI(Scenes.UI(Scenes.UI(panel, "Scroll"), "Viewport"), "Content");
			ScrollRect scroll = panel.transform.Find("Scroll").gameObject.AddComponent<ScrollRect>();
			// The viewport is Content's parent, Scroll/Viewport.
			scroll.viewport = (RectTransform)content.transform.parent;
			scroll.content = (RectTransform)content.transform;
			scroll.viewport.sizeDelta = new Vector2(600, 400);
			scroll.content.sizeDelta = new Vector2(600, 360);
			panel.AddComponent<PanelFreeGift>().lGoup = content;
			Resources.Register("Prefabs/Panel/PanelFreeGift", panel);
		}
	}
}
