/*
 * Exposes the background image for a rolling personal offer layout through DynamicAssetsBase. The
 * private AssetName enum is the only key list, and GetAllAssetNames returns it to the base class.
 */
using Monosyne;
using Monosyne.Ext;
using Slots.Common.API;
using Slots.Common.Models;
using System.Linq;
using ZALVETIA.Common.Model.DynamicAssets;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Assets
{
    public class PersonalOfferRollingAssets : DynamicAssetsBase
    {
        private enum AssetName
        {
            [Value("backgroundImage")]          Background,
        }

        public WebImageNode Background
        {
            // Routes through the private GetAsset helper, which converts the enum member to its
            // key and calls GetAssetV3.
            get { return GetAsset(AssetName.Background); }
        }

        private WebImageNode GetAsset(AssetName name)
        {
            return GetAssetV3(name.String());
        }

        protected override string[] GetAllAssetNames()
        {
            return System.Enum.GetValues(typeof(AssetName)).Cast<AssetName>().Select(asset => asset.String())
                .ToArray();
        }

        public PersonalOfferRollingAssets(Game game, IDynamicAssetsService assetsService) : base(game, assetsService)
        {
        }
    }
}
