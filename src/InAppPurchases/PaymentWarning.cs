namespace InAppPurchases
{
	/// <summary>
	/// A problem that did not stop the payment.
	/// </summary>
	public enum PaymentWarning
	{
		None,
		CheckIsFullfilledError,
		FulfillFailed,
		FulfillFailedWithException
	}
}
