namespace InAppPurchases
{
	/// <summary>
	/// Outcome of a store purchase; None until the store answered.
	/// </summary>
	public enum PurchaseStatus
	{
		None,
		Purchased,
		Cancelled,
		Failed
	}
}
