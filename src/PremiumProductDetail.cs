// The base of what a store reports about one premium product; AndroidProductDetail and IOSProductDetail add the
// fields of their store. It only describes a product: buying one goes through the store and the server.
public class PremiumProductDetail
{
	public string skuID;
}
