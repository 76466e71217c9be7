namespace InAppPurchases
{
	/// <summary>
	/// Told when a payment goes to verification and when its result is known.
	/// </summary>
	public interface IPaymentObserver<TPurchase, TExtra>
		where TPurchase : Purchase
		where TExtra : class, new()
	{
		void OnPaymentInProcess(Payment<TPurchase, TExtra> payment);
		void OnPaymentResult(Payment<TPurchase, TExtra> payment);
	}
}
