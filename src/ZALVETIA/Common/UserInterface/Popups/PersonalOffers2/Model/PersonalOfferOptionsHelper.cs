using System.Collections.Generic;
using System.Linq;
using Monosyne.Ext;
using Slots.Common.API.Model.Payments;
using Slots.Common.API.Model.SkuData;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Model
{
    /// <summary>
    /// Picks which purchase option of a personal offer is shown. Options whose first SKU-id-0
    /// bundle item is a boosted coin SKU win over the plain list.
    /// </summary>
    public class PersonalOfferOptionsHelper
    {
        /// <summary>
        /// Gets the default option for an offer. The default would be the option with DefaultOption set to true
        /// or else, the first on on the list.
        /// </summary>
        /// <returns>The default.</returns>
        /// <param name="offer">Offer.</param>
        public static Option<object> GetDefault(IPersonalOffer offer)
        {
            var options = GetOptions(offer);

            // If no option is flagged as default, the first one is used. An empty list throws
            // here, and a null list throws too.
            return options.FirstOrDefault(option => option.DefaultOption) ?? options.First();
        }

        // Get the options from the offer. If the options with Boost property was found, return it or else
        // return the Options list from the PaymentPage.
        public static IList<Option<object>> GetOptions(IPersonalOffer offer)
        {
            var boostedOptions = GetBoostedOptions(offer);

            // When boosted options exist, only those are returned, so plain options in the same
            // offer are never offered alongside them.
            if (!boostedOptions.IsNullOrEmpty())
            {
                // Here, the server sent an option bearing a coin amount boost.
                return boostedOptions;
            }

            // Server sent an option that does not have a boost. Return the Options list from the PaymentPage.
            return offer?.PaymentPage?.Options;
        }

        // Gets the boosted options from the Options list from the offer's PaymentPage.
        private static IList<Option<object>> GetBoostedOptions(IPersonalOffer offer)
        {
            // Only the first bundle item with SkuId 0 is checked. An option without such an item,
            // or whose item is not boosted coins, is left out.
            return offer?.PaymentPage?.Options?.FindAll(o => o.Bundle.BundleItems.FirstOrDefault(b => b.SkuId == 0)?.SkuData is CoinsSkuData {Boost: true});
        }
    }
}
