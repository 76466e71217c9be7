/*
 * Exposes the dynamically loaded background image and disclaimer text for one personal offer popup
 * layout on top of DynamicAssetsBase. The private enum is the single list of asset keys: the
 * properties read individual entries, and GetAllAssetNames hands the whole list to the base class.
 */
using Monosyne;
using Monosyne.Ext;
using Slots.Common.API;
using Slots.Common.Models;
using System.Linq;
using ZALVETIA.Common.Model.DynamicAssets;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Assets
{
    public class PersonalOffer3PoAssets : DynamicAssetsBase
    {
        private enum AssetName
        {
            [Value("backgroundImage")]          Background,
            [Value("disclaimerText")]           DisclaimerText,
        }

        public WebImageNode Background
        {
            get { return GetAsset(AssetName.Background); }
        }

        public string DisclaimerText
        {
            get
            {
                // Coalesces a missing text asset to an empty string, so callers never receive
                // null.
                return GetTextAsset(AssetName.DisclaimerText.String()) ?? string.Empty;
            }
        }

        private WebImageNode GetAsset(AssetName name)
        {
            return GetAssetV3(name.String());
        }

        protected override string[] GetAllAssetNames()
        {
            return System.Enum.GetValues(typeof(AssetName)).Cast<AssetName>()
                .Select(asset => asset.String()).ToArray();
        }

        public PersonalOffer3PoAssets(Game game, IDynamicAssetsService assetsService) : base(game, assetsService)
        {
        }
    }
}
