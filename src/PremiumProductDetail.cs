// What the store reports about one premium product (its id, shown name and text, and its price as the
// store formats it); AndroidProductDetail and IOSProductDetail add the fields of their store. It only
// describes a product: buying one goes through the store and the server.
public class PremiumProductDetail
{
	public string productId;
	public string title;
	public string description;
	public string price;

	public PremiumProductDetail()
	{
		this.productId = string.Empty;
		this.title = string.Empty;
		this.description = string.Empty;
		this.price = string.Empty;
	}
}
