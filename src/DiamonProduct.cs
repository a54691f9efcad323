using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One pack row of the shop; its buy button buys pack index.
/// </summary>
public class DiamonProduct : MonoBehaviour {
	public Text labelTitle;
	public Text labelPrice;
	public Text labelDiamon;
	public int index;

	public void onClick () {
		GetComponentInParent<PopupShop> ().buyDiamon (index);
	}
}
