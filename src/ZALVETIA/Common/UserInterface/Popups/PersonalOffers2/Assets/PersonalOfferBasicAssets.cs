/*
 * Supplies the single background image for a basic personal offer layout through
 * DynamicAssetsBase. The private enum is the only source of asset keys for both the Background
 * property and GetAllAssetNames.
 */
using System.Linq;
using Slots.Common.Models;
using Monosyne;
using Monosyne.Ext;
using Slots.Common.API;
using ZALVETIA.Common.Model.DynamicAssets;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Assets
{
    public class PersonalOfferBasicAssets : DynamicAssetsBase
    {
        private enum AssetName
        {
            [Value("backgroundImage")] Background,
        }
        
        public WebImageNode Background
        {
            get { return GetAssetV3(AssetName.Background.String()); }
        }

        protected override string[] GetAllAssetNames()
        {
            // Built from Enum.GetValues, so any member added to AssetName is reported to the base
            // class with no further change here.
            return System.Enum.GetValues(typeof(AssetName)).Cast<AssetName>().Select(asset => asset.String())
                .ToArray();
        }

        private WebImageNode GetAsset(AssetName name)
        {
            return GetAssetV3(name.String());
        }
        
        public PersonalOfferBasicAssets(Game game, IDynamicAssetsService assetsService) : base(game, assetsService)
        {
        }
    }
}
