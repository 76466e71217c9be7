using System.Threading.Tasks;

namespace InAppPurchases
{
	/// <summary>
	/// Tells whether a product is a one-time item or a subscription.
	/// </summary>
	public interface ISkuTypeProvider
	{
		Task<SkuType> GetSkuType(string productName);
	}
}
