public class BlackberryProduct
{
	// The SKU (Stock Keeping Unit)
	public string sku;
	
	// The product price.
	public string price;
	
	/// <summary>
	/// Stores both values as given, with no null check; price stays text and is not parsed as a
	/// number.
	/// </summary>
	public BlackberryProduct(string sku, string price)
	{
		this.sku = sku;
		this.price = price;
	}
}
