namespace InAppPurchases
{
	/// <summary>
	/// Why a payment failed; None while it has not.
	/// </summary>
	public enum PaymentError
	{
		None,
		ProductIsUnfulfilled,
		PurchaseServiceError,
		PurchaseFailedWithException,
		VerifyFailedWithException
	}
}
