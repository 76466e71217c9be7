namespace InAppPurchases
{
	/// <summary>
	/// Why a store purchase failed.
	/// </summary>
	public enum PurchaseError
	{
		None,
		Unknown,
		Pending,
		ProductAlreadyOwned,
		StoreProblem,
		StoreProductUnavailable
	}
}
