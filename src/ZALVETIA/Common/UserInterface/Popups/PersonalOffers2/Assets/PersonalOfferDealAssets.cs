/*
 * Holds the deal button image for a personal offer, keyed by the private AssetName enum.
 * PersonalOffersAssetsProvider creates one of these per request, preloads it with the offer's
 * asset key and then reads DealButton.
 */
using Slots.Common.Models;
using System.Linq;
using Monosyne;
using Monosyne.Ext;
using Slots.Common.API;
using ZALVETIA.Common.Model.DynamicAssets;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Assets
{
    public class PersonalOfferDealAssets : DynamicAssetsBase
    {
        private enum AssetName
        {
            [Value("dealButtonURL")]           DealButton
        }

        public WebImageNode DealButton
        {
            get { return GetAssetV3(AssetName.DealButton.String()); }
        }
       
        private WebImageNode GetAsset(AssetName name)
        {
            return GetAssetV3(name.String());
        }

        protected override string[] GetAllAssetNames()
        {
            // Yields a one-element array, since AssetName has a single member.
            return System.Enum.GetValues(typeof(AssetName)).Cast<AssetName>().Select(asset => asset.String())
                .ToArray();
        }

        public PersonalOfferDealAssets(Game game, IDynamicAssetsService assetsService) : base(game, assetsService)
        {
        }
    }
}
