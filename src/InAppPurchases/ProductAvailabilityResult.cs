namespace InAppPurchases
{
	/// <summary>
	/// Answer to whether a product can be bought.
	/// </summary>
	public enum ProductAvailabilityResult
	{
		Yes,
		No,
		Failed,
		StoreNotInitialized
	}
}
