// Stand-in for the Soomla store plug-in. The store answers unpaid: buying a market item raises
// OnMarketPurchaseCancelled. Only a test's own call may set paidByTest; then a purchase raises
// OnItemPurchased and the balance is 1, and a restore hands back each item bought. No store is reached.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
		VirtualGood[] GetGoods();
	}

	public class VirtualCurrency { }
	public class VirtualCurrencyPack { }
	public class VirtualCategory { }

	public class PurchaseType { }

	public class PurchaseWithMarket : PurchaseType
	{
		/// <summary>
		/// productId and price are dropped here, unlike Soomla, where the purchase type keeps the
		/// market product and its price.
		/// </summary>
		public PurchaseWithMarket(string productId, double price) { }
	}

	public class PurchasableVirtualItem
	{
		public readonly string ItemId;

		protected PurchasableVirtualItem(string itemId) { ItemId = itemId; }
	}

	public class VirtualGood : PurchasableVirtualItem
	{
		/// <summary>
		/// name, description and purchaseType are not kept here, unlike Soomla, whose goods hold
		/// them; only the item id survives.
		/// </summary>
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(itemId) { }
	}

	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
	}

	public static class StoreEvents
	{
		public static event Action OnSoomlaStoreInitialized;
		public static event Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static event Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
		public static event Action<bool> OnRestoreTransactionsFinished;

		internal static void Reset()
		{
			OnSoomlaStoreInitialized = null;
			OnItemPurchased = null;
			OnMarketPurchaseCancelled = null;
			OnRestoreTransactionsFinished = null;
		}

		internal static void Initialized() { if (OnSoomlaStoreInitialized != null) OnSoomlaStoreInitialized(); }
		internal static void Purchased(PurchasableVirtualItem item) { if (OnItemPurchased != null) OnItemPurchased(item, ""); }
		internal static void Cancelled(PurchasableVirtualItem item) { if (OnMarketPurchaseCancelled != null) OnMarketPurchaseCancelled(item); }
		internal static void Restored(bool success) { if (OnRestoreTransactionsFinished != null) OnRestoreTransactionsFinished(success); }
	}

	public static class StoreInfo
	{
		public static List<VirtualGood> Goods = new List<VirtualGood>();
	}

	public static class SoomlaStore
	{
		/// <summary>Only a test sets this: the store then takes payment.</summary>
		public static bool paidByTest;
		internal static readonly HashSet<string> bought = new HashSet<string>();

		internal static void Reset()
		{
			paidByTest = false;
			bought.Clear();
			StoreInfo.Goods = new List<VirtualGood>();
			StoreEvents.Reset();
		}

		public static void Initialize(IStoreAssets storeAssets)
		{
			StoreInfo.Goods = new List<VirtualGood>(storeAssets.GetGoods());
			StoreEvents.Initialized();
		}

		public static void RestoreTransactions()
		{
			foreach (VirtualGood good in StoreInfo.Goods)
				if (bought.Contains(good.ItemId))
					StoreEvents.Purchased(good);
			StoreEvents.Restored(true);
		}
	}

	public static class StoreInventory
	{
		public static void BuyItem(string itemId)
		{
			VirtualGood good = StoreInfo.Goods.Find(g => g.ItemId == itemId);
			if (good == null)
				throw new UnityException("no item " + itemId + " in the store");
			if (!SoomlaStore.paidByTest)
			{
				StoreEvents.Cancelled(good);
				return;
			}
			SoomlaStore.bought.Add(itemId);
			StoreEvents.Purchased(good);
		}

		public static int GetItemBalance(string itemId) { return SoomlaStore.bought.Contains(itemId) ? 1 : 0; }
	}
}
