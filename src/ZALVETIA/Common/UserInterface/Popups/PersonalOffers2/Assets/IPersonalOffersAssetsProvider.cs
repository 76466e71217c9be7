using System.Threading.Tasks;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Model;
using Slots.Common.Models;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Assets 
{
    /// <summary>
    /// Loads offer-specific web assets.
    /// </summary>
    public interface IPersonalOffersAssetsProvider
    {
        /// <summary>
        /// Gets button with overlay asset for Personal offers
        /// </summary>
        /// <param name="offer">Offer for whose button we are trying to get</param>
        Task<WebImageNode> GetDealButtonAsync(IPersonalOffer offer);
    }
}
