/*
 * Loads the deal button image for a given personal offer, using the game and the dynamic assets
 * service captured at construction.
 */
using Monosyne;
using System.Threading.Tasks;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Model;
using Slots.Common.API;
using Slots.Common.Models;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Assets
{
    public class PersonalOffersAssetsProvider : IPersonalOffersAssetsProvider
    {
        private readonly Game _game;
        private readonly IDynamicAssetsService _assetsService;

        public PersonalOffersAssetsProvider(Game game, IDynamicAssetsService assetsService)
        {
            _game = game;
            _assetsService = assetsService;
        }

        public async Task<WebImageNode> GetDealButtonAsync(IPersonalOffer offer)
        {
            // Created anew on each call, so no asset set is shared between offers.
            var offersAsset = new PersonalOfferDealAssets(_game, _assetsService);
            // DealButton is read only after this preload for the offer's asset key has finished.
            await offersAsset.PreloadAsync(offer.AssetKey);
            
            return offersAsset.DealButton;
        }
    }
}
