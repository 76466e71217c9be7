namespace InAppPurchases
{
	/// <summary>
	/// Which store a purchase or a service belongs to.
	/// </summary>
	public enum PurchaseType
	{
		Unknown,
		GooglePlay,
		Internal
	}
}
