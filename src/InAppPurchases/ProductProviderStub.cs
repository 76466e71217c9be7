/*
 * A product provider that always initializes successfully. It returns a new product with default
 * fields for any name, and an empty product map whatever forceRefresh is.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace InAppPurchases
{
    public class ProductProviderStub : IProductProvider
    {
        public Task<bool> Initialize()
        {            
            return Task.FromResult(true);
        }

        public Task<Product> GetProduct(string productName)
        {
            return Task.FromResult(new Product(productName));
        }

        public Task<IReadOnlyDictionary<string, Product>> GetProducts(bool forceRefresh = false)
        {
            return Task.FromResult((IReadOnlyDictionary<string, Product>) new Dictionary<string, Product>());
        }
    }
}
