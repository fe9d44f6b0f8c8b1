using UnityEngine;
using System;
using Soomla.Store;

/// <summary>
/// Store catalog for Soomla: a single lifetime "Remove Ads" item and no currencies or categories.
/// </summary>
public class IAPAssets : IStoreAssets {
	// PRODUCT_ID
	public const string NO_ADS_PRODUCT_ID = "net.velnonix.petcube.iap.removeads";

	// PRODUCT
	/*
	 * for the non-consumable product we have to enter the market item price for the item.
	 * Soomla lets you decide if you'd like to get the item price automatically from the market or enter it manually.
	 * */
	public static VirtualGood NO_ADS_PRODUCT = new LifetimeVG(
		"Remove Ads", 									// name
		"Remove Ads in game",							// description
		NO_ADS_PRODUCT_ID,								// item id
		new PurchaseWithMarket(NO_ADS_PRODUCT_ID, 0.99f));// purchase type

	// Virtual Object
	public int GetVersion() {
		// Soomla uses this version to detect a changed catalog; raise it whenever the goods
		// change.
		return 0;
	}
	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{};
	}
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[]{};
	}
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{};
	}

	/*
		Goods
		 */
	public VirtualGood[] GetGoods() {
		return new VirtualGood[] {
			NO_ADS_PRODUCT
		};
	}
}
