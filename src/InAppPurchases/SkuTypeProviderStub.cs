/*
 * Classifies a product as a subscription when its name contains "subscription", compared
 * case-sensitively, and otherwise as in-app. A null name throws.
 */
using System.Threading.Tasks;

namespace InAppPurchases
{
    public class SkuTypeProviderStub : ISkuTypeProvider
    {
        public Task<SkuType> GetSkuType(string productName)
        {
            if (productName.Contains("subscription"))
            {
                return Task.FromResult(SkuType.Subscription);
            }

            return Task.FromResult(SkuType.InApp);
        }
    }
}
