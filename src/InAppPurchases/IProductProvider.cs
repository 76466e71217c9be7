using System.Collections.Generic;
using System.Threading.Tasks;

namespace InAppPurchases
{
	/// <summary>
	/// Product records with the store's prices.
	/// </summary>
	public interface IProductProvider
	{
		Task<bool> Initialize();
		Task<Product> GetProduct(string productName);
		Task<IReadOnlyDictionary<string, Product>> GetProducts(bool forceRefresh = false);
	}
}
