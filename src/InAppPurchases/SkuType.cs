namespace InAppPurchases
{
	/// <summary>
	/// Kind of store product; None for a product the store does not know.
	/// </summary>
	public enum SkuType
	{
		None,
		InApp,
		Subscription
	}
}
