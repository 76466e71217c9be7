/*
 * Implements the payment observer with two callbacks that do nothing.
 */
namespace InAppPurchases
{
	public class PaymentObserverStub<TPurchase, TExtra> : IPaymentObserver<TPurchase, TExtra>
		where TPurchase : Purchase
		where TExtra : class, new()
	{
		public void OnPaymentInProcess(Payment<TPurchase, TExtra> payment)
		{
		}

		public void OnPaymentResult(Payment<TPurchase, TExtra> payment)
		{
		}
	}
}
