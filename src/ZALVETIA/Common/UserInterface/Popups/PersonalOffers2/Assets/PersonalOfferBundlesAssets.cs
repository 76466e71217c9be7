/*
 * Provides the background image and disclaimer text for a bundles personal offer popup. Both are
 * read from DynamicAssetsBase by keys taken from the private AssetName enum, which
 * GetAllAssetNames also passes in full to the base class.
 */
using System.Linq;
using Slots.Common.Models;
using Monosyne;
using Monosyne.Ext;
using Slots.Common.API;
using ZALVETIA.Common.Model.DynamicAssets;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Assets
{
    public class PersonalOfferBundlesAssets : DynamicAssetsBase
    {
        private enum AssetName
        {
            [Value("backgroundImage")]          Background,
            [Value("disclaimerText")]           DisclaimerText
        }
        public WebImageNode Background
        {
            get { return GetAssetV3(AssetName.Background.String()); }
        }

        public string DisclaimerText
        {
            get
            {
                // An absent disclaimer yields an empty string rather than null.
                return GetTextAsset(AssetName.DisclaimerText.String()) ?? string.Empty;
            }
        }

        private WebImageNode GetAsset(AssetName name)
        {
            return GetAssetV3(name.String());
        }

        protected override string[] GetAllAssetNames()
        {
            // Returns both enum keys, and the list grows with AssetName.
            return System.Enum.GetValues(typeof(AssetName)).Cast<AssetName>().Select(asset => asset.String())
                .ToArray();
        }

        public PersonalOfferBundlesAssets(Game game, IDynamicAssetsService assetsService) : base(game, assetsService)
        {
        }
    }
}
