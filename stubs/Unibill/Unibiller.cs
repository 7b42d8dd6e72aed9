// Stand-in for the Unibill store plugin (a billing service that is not rebuilt). It lists the
// inventory file that ships with the game and keeps the virtual currencies and purchase counts in
// PlayerPrefs, so they survive a restart. No payment is ever taken: every purchase is cancelled,
// unless a test's own call to SucceedNextPurchaseForTest() lets the next one complete.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

public static class Unibiller {
	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchasableItem> onPurchaseComplete;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<bool> onTransactionsRestored;

	static PurchasableItem[] items;
	static PurchasableItem[] consumables;
	static bool succeedNextPurchase;

	public static PurchasableItem[] AllPurchasableItems { get { Load(); return items; } }
	public static PurchasableItem[] AllConsumablePurchasableItems { get { Load(); return consumables; } }

	public static void Initialise() {
		Load();
		if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
	}

	// Inventory: a JSON array of {id, name, description, price, consumable[, currency, amount]}.
	static void Load() {
		if (items != null) return;
		TextAsset inventory = Resources.Load("unibillInventory.json") as TextAsset;
		List<PurchasableItem> all = new List<PurchasableItem>();
		List<PurchasableItem> consumable = new List<PurchasableItem>();
		using (JsonDocument doc = JsonDocument.Parse(inventory.text)) {
			foreach (JsonElement e in doc.RootElement.EnumerateArray()) {
				PurchasableItem item = new PurchasableItem();
				item.Id = e.GetProperty("id").GetString();
				item.name = e.GetProperty("name").GetString();
				item.description = e.GetProperty("description").GetString();
				item.localizedPriceString = e.GetProperty("price").GetString();
				item.priceInLocalCurrency = decimal.Parse(item.localizedPriceString.TrimStart('$'), CultureInfo.InvariantCulture);
				item.isoCurrencySymbol = "USD";
				item.consumable = e.GetProperty("consumable").GetBoolean();
				JsonElement value;
				if (e.TryGetProperty("currency", out value)) item.currency = value.GetString();
				if (e.TryGetProperty("amount", out value)) item.amount = value.GetDecimal();
				all.Add(item);
				if (item.consumable) consumable.Add(item);
			}
		}
		items = all.ToArray();
		consumables = consumable.ToArray();
	}

	// For tests only: the next initiatePurchase completes instead of being cancelled.
	public static void SucceedNextPurchaseForTest() {
		succeedNextPurchase = true;
	}

	public static void initiatePurchase(string id, string payload = "") {
		PurchasableItem item = Array.Find(AllPurchasableItems, i => i.Id == id);
		if (item == null) {
			Debug.Log("Unibiller: unknown item " + id);
			return;
		}
		if (!succeedNextPurchase) {
			if (onPurchaseCancelled != null) onPurchaseCancelled(item);
			return;
		}
		succeedNextPurchase = false;
		PlayerPrefs.SetInt(CountKey(id), PlayerPrefs.GetInt(CountKey(id)) + 1);
		if (item.currency != null) CreditBalance(item.currency, item.amount);
		PlayerPrefs.Save();
		if (onPurchaseComplete != null) onPurchaseComplete(item);
	}

	public static void restoreTransactions() {
		if (onTransactionsRestored != null) onTransactionsRestored(true);
	}

	public static int GetPurchaseCount(PurchasableItem item) {
		return PlayerPrefs.GetInt(CountKey(item.Id));
	}

	public static decimal GetCurrencyBalance(string currencyId) {
		string saved = PlayerPrefs.GetString(BalanceKey(currencyId));
		return string.IsNullOrEmpty(saved) ? 0m : decimal.Parse(saved, CultureInfo.InvariantCulture);
	}

	public static void CreditBalance(string currencyId, decimal amount) {
		SetBalance(currencyId, GetCurrencyBalance(currencyId) + amount);
	}

	public static bool DebitBalance(string currencyId, decimal amount) {
		decimal balance = GetCurrencyBalance(currencyId);
		if (balance < amount) return false;
		SetBalance(currencyId, balance - amount);
		return true;
	}

	static void SetBalance(string currencyId, decimal balance) {
		PlayerPrefs.SetString(BalanceKey(currencyId), balance.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}

	static string BalanceKey(string currencyId) { return "Unibill.balance." + currencyId; }
	static string CountKey(string id) { return "Unibill.purchases." + id; }
}
