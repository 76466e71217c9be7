namespace InAppPurchases
{
	/// <summary>
	/// Makes payments for a new purchase request or for a purchase found in the store.
	/// </summary>
	public interface IPaymentFactory<TPurchase, TExtra>
		where TPurchase : Purchase
		where TExtra : class, new()
	{
		Payment<TPurchase, TExtra> Create(string productName, TExtra extra);
		Payment<TPurchase, TExtra> Create(string productName, TPurchase purchase);
	}
}
