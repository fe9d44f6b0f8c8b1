/*
 * Wraps the Soomla store for purchases and restores. Start subscribes to the store events and
 * initializes the store with IAPAssets, and OnDestroy unsubscribes. Callers begin with BuyProduct
 * or RestoreTransactions. Each of these sets userRestoreTransaction, so the store's single
 * item-purchased event is routed either to restore handling or to purchase handling. Results reach
 * callers through the public delegates or through the stored iapSuccessBlock callback, which is
 * kept from one call to the next.
 */
using UnityEngine;
using System;
using Soomla.Store;
using System.Collections.Generic;

public class IAPManager : SingletonMono<IAPManager>
{
	public delegate void PurchaseHandler (PurchasableVirtualItem pvi);

	public delegate void RestoreHandler (bool success);
	
	public bool TestingMode = false;
	
	public PurchaseHandler OnProductPurchaseFinished;
	public PurchaseHandler OnProductPurchaseCancelled;
	public PurchaseHandler OnRestoreProduct;
	public RestoreHandler OnRestoreProductsFinished;
	/// <summary>
	/// Holds StoreInfo.Goods once the store reports it is initialized; it stays null until then.
	/// </summary>
	public static List<VirtualGood> products = null;

	/// <summary>
	/// Counts the items reported during the current restore, so that a successful restore that
	/// found nothing reports false to the callback.
	/// </summary>
	int restoredCount;
	bool userRestoreTransaction;
	/// <summary>
	/// The overloads that take a callback replace this only when they are given a non-null one; a
	/// null argument keeps the previous callback.
	/// </summary>
	Action<bool> iapSuccessBlock;

	void Start(){
		StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
		StoreEvents.OnItemPurchased += onProductPurchasedCompleted;
		StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
		StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
		// Collect store asset configuration
		SoomlaStore.Initialize(new IAPAssets());
	}

	void OnDestroy(){
		// The store's events outlive a scene reload: only the new scene's manager may answer them.
		StoreEvents.OnSoomlaStoreInitialized -= onSoomlaStoreInitialized;
		StoreEvents.OnItemPurchased -= onProductPurchasedCompleted;
		StoreEvents.OnMarketPurchaseCancelled -= onMarketPurchaseCancelled;
		StoreEvents.OnRestoreTransactionsFinished -= onRestoreTransactionsFinished;
	}

	public void BuyProduct(string product_id, Action<bool> successBlock = null)
	{
		userRestoreTransaction = false;
		if(successBlock != null)
			iapSuccessBlock = successBlock;
		try {
			StoreInventory.BuyItem(product_id);
		}
		catch(UnityException ex) {
			if(iapSuccessBlock != null)
				iapSuccessBlock(false);
			Debug.LogError("Buy IAP error: " + ex.Message);
		}
	}
	
	/// <summary>
	/// A call with only a product id resolves to this overload, because C# prefers the candidate
	/// that needs no default arguments. It clears any stored callback, and failures go to
	/// OnProductPurchaseCancelled with a null item.
	/// </summary>
	public void BuyProduct(string product_id)
	{
		iapSuccessBlock = null;
		userRestoreTransaction = false;
		try {
			StoreInventory.BuyItem(product_id);
		}
		catch(UnityException ex) {
			if(OnProductPurchaseCancelled != null)
				OnProductPurchaseCancelled(null);
			Debug.LogError("Buy IAP error: " + ex.Message);
		}
	}

	public void RestoreTransactions(Action<bool> successBlock = null) {
		userRestoreTransaction = true;
		restoredCount = 0;
		if(successBlock != null)
			iapSuccessBlock = successBlock;
		try {
			SoomlaStore.RestoreTransactions ();
		}
		catch (UnityException ex) {
			if(iapSuccessBlock != null)
				iapSuccessBlock(false);
			Debug.LogError("Restore IAP error: " + ex.Message);
		}
	}

	/// <summary>
	/// A call with no arguments resolves here rather than to the overload with the optional
	/// callback; it leaves iapSuccessBlock untouched.
	/// </summary>
	public void RestoreTransactions() {
		userRestoreTransaction = true;
		restoredCount = 0;
		try {
			SoomlaStore.RestoreTransactions ();
		}
		catch (UnityException ex) {
			if(OnProductPurchaseCancelled != null)
				OnProductPurchaseCancelled(null);
			Debug.LogError("Restore IAP error: " + ex.Message);
		}
	}

	public bool AlrealdyPurchased(string product_id)
	{
		bool result = false;
		// A lifetime good's balance is above zero once it has been bought or restored.
		if (StoreInventory.GetItemBalance(product_id) > 0)
		{
			result = true;
		}
		return result;
	}
	
	public void onSoomlaStoreInitialized(){
		products = StoreInfo.Goods;
		foreach (VirtualGood good in products) {
			Debug.LogError ("product_id --> " + good.ItemId);
		}
	}

	public void onProductPurchasedCompleted(PurchasableVirtualItem pvi, string payload)
	{
		// During a restore, each restored item raises this event, so it is counted instead of
		// being treated as a new purchase.
		if (userRestoreTransaction) {
			if (OnRestoreProduct != null) {
				OnRestoreProduct(pvi);
			}
			restoredCount ++;
			Debug.LogError("Restore successfully product: " + pvi.ItemId);

			KPIManager.instance.CallLogAction (KPIElement.ShopRestoreSuccessProduct.ToString() + "_" + pvi.ItemId);
		} else {
			if (OnProductPurchaseFinished != null) {
				OnProductPurchaseFinished(pvi);
			}
			if (iapSuccessBlock != null) {
				KPIManager.instance.CallLogAction (KPIElement.RemoveAdsSuccess.ToString());
				iapSuccessBlock (true);
			}
			Debug.LogError("Purchase product successful: " + pvi.ItemId);
		}
	}
	
	public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi)
	{
		if (iapSuccessBlock != null) {
			KPIManager.instance.CallLogAction (KPIElement.RemoveAdsCancled.ToString());
			iapSuccessBlock (false);
		}
		if (OnProductPurchaseCancelled != null) {
			OnProductPurchaseCancelled(pvi);
		}
		if (userRestoreTransaction) {
			Debug.LogError("Restore product cancelled: " + pvi.ItemId);
		} else {
			Debug.LogError("Purchase product cancelled: " + pvi.ItemId);
		}
	}
	
	public void onRestoreTransactionsFinished(bool success) {
		if (OnRestoreProductsFinished != null) {
			OnRestoreProductsFinished(success);
		}
		if (iapSuccessBlock != null) {
			KPIManager.instance.CallLogAction (KPIElement.RestoreIAPSuccess.ToString());
			// Example: a restore that finishes with success true but restoredCount 0 still passes
			// false to the callback.
			if(restoredCount > 0)
				iapSuccessBlock (success);
			else
				iapSuccessBlock (false);
		}
		Debug.LogError("restore products success --> " + success);
	}
}
