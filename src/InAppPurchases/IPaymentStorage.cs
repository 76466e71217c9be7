using System.Collections.Generic;

namespace InAppPurchases
{
	/// <summary>
	/// Local store of payments not yet settled, so they survive a restart.
	/// </summary>
	public interface IPaymentStorage<TPurchase, TExtra>
		where TPurchase : Purchase
		where TExtra : class, new()
	{
		IEnumerable<Payment<TPurchase, TExtra>> GetAll();
		void Add(Payment<TPurchase, TExtra> payment);
		void Update(Payment<TPurchase, TExtra> payment);
		void Remove(Payment<TPurchase, TExtra> payment);
	}
}
