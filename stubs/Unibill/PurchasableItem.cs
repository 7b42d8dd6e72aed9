// Stand-in for the Unibill store plugin (a billing service that is not rebuilt): one item of
// the store inventory (Resources/unibillInventory.json.txt), as the store lists it.

public class PurchasableItem {
	public string Id { get; internal set; }
	public string name { get; internal set; }
	public string description { get; internal set; }
	public string localizedPriceString { get; internal set; }
	public string isoCurrencySymbol { get; internal set; }
	public decimal priceInLocalCurrency { get; internal set; }

	// A consumable; buying it credits `amount` of the virtual currency `currency`, if it names one.
	internal bool consumable;
	internal string currency;
	internal decimal amount;
}
