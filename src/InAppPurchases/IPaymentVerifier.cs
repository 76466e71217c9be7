using System.Threading.Tasks;

namespace InAppPurchases
{
	/// <summary>
	/// Checks a payment with the server and sets its VerifyStatus.
	/// </summary>
	public interface IPaymentVerifier<TPurchase, TExtra>
		where TPurchase : Purchase
		where TExtra : class, new()
	{
		Task Verify(Payment<TPurchase, TExtra> payment);
	}
}
