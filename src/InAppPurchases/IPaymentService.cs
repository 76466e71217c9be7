using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace InAppPurchases
{
	/// <summary>
	/// The part of a payment service that does not depend on the extra data type.
	/// </summary>
	public interface IPaymentService : IDisposable
	{
		PurchaseType PurchaseType { get; }
		bool CanMakePayments { get; }
		bool AreSubscriptionsSupported { get; }

		event RequestingRecoveryDelegate RequestingRecovery;
		event Action<string> PurchaseRequested;

		Task<bool> Initialize();
		Task<ProductAvailabilityResult> IsAvailable(string productName);
		IEnumerable<string> GetPendingPurchases();

		/// <summary>
		/// True when some payment is still unsettled and another run is worthwhile.
		/// </summary>
		Task<bool> RunRecovery(CancellationToken token);
		Task<bool> ForceSubscriptionRecovery(CancellationToken token);
	}
}
