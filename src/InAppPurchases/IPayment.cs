using System.Collections.Generic;

namespace InAppPurchases
{
	/// <summary>
	/// A payment as seen by the game: the product, the caller's extra data, the store purchase
	/// and how verification went.
	/// </summary>
	public interface IPayment<TExtra>
	{
		string ProductName { get; }
		Purchase Purchase { get; }
		PurchaseType PurchaseType { get; }
		TExtra Extra { get; }
		VerifyStatus VerifyStatus { get; }
		PaymentError Error { get; }
		string ErrorDescription { get; }
		PaymentWarning Warning { get; }
		string WarningDescription { get; }

		IDictionary<string, string> GetValidationValues();
	}
}
