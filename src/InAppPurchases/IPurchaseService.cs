/*
 * Describes one store backend, generic over its purchase type, which must derive from Purchase,
 * and over the extra data passed when buying. Initializing, purchasing, fulfilling and listing are
 * asynchronous, and the two events report restored purchases and the product names that were
 * requested for purchase.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace InAppPurchases
{
	/// <summary>
	/// One store: buys products and lists, checks and fulfills its purchases.
	/// </summary>
	public interface IPurchaseService<TPurchase, TExtra> where TPurchase : Purchase
	{
		event Action<TPurchase> PurchaseRestored;
		event Action<string> PurchaseRequested;

		PurchaseType PurchaseType { get; }
		bool CanMakePayments { get; }
		bool AreSubscriptionsSupported { get; }

		Task<bool> Initialize();
		Task<TPurchase> Purchase(string productName, TExtra extra);
		Task<TPurchase> ProcessPendingPurchase(string productName, TExtra extra);
		IEnumerable<string> GetPendingPurchases();
		Task<bool> IsUnfulfilled(string productName);
		Task<bool> Fulfill(TPurchase purchase, bool recovery);
		Task<IList<TPurchase>> GetPurchases(bool recovery);
		Task<IList<TPurchase>> GetSubscriptions();
		Task<bool> IsAvailable(string productName);
	}
}
