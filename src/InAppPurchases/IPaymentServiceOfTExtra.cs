/*
 * Declares the typed payment API layered on IPaymentService: buying and recovering return payments
 * that carry a TExtra, and each outcome is also announced through an event that takes that
 * payment.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace InAppPurchases
{
	/// <summary>
	/// Buys, recovers and lists payments that carry extra data of type TExtra.
	/// </summary>
	public interface IPaymentService<TExtra> : IPaymentService
	{
		event Action<IPayment<TExtra>> Purchased;
		event Action<IPayment<TExtra>> PurchaseFailed;
		event Action<IPayment<TExtra>> PurchaseRecoveryStarted;
		event Action<IPayment<TExtra>> PurchaseRecovered;
		event Action<IPayment<TExtra>> PurchaseRecoverFailed;

		Task<IPayment<TExtra>> Buy(string productName, TExtra extra);
		Task<IPayment<TExtra>> BuyPending(string productName, TExtra extra);
		/// <summary>
		/// The condition is a predicate over a payment of the named product, applied during
		/// recovery.
		/// </summary>
		Task<IPayment<TExtra>> Recover(string productName, Func<IPayment<TExtra>, bool> condition);
		Task<IReadOnlyList<IPayment<TExtra>>> GetSubscriptions();
		IEnumerable<TExtra> GetExtras(string productName);
	}
}
