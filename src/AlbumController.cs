using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cat album: the slots it made, and the buy, shop and info windows a slot asks for. The
/// buy and info windows keep the slot (and price) they were opened for.
/// </summary>
public class AlbumController : MonoBehaviour {

	public List<AlbumCatItem> CreatedCats = new List<AlbumCatItem>();

	public GameObject SellWindow;
	public GameObject ShopWindow;
	public GameObject InfoWindow;

	public int sellIndex;
	public int sellPrice;
	public int infoIndex;

	public void OpenSellWindow (int index, int price) {
		sellIndex = index;
		sellPrice = price;
		SellWindow.SetActive(true);
	}

	public void OpenShopWindow () {
		ShopWindow.SetActive(true);
	}

	public void OpenInfoWindow (int index) {
		infoIndex = index;
		InfoWindow.SetActive(true);
	}
}
