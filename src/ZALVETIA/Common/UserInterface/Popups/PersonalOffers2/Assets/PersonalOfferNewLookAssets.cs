/*
 * Supplies a new-look personal offer popup with its background, separate released and pressed
 * close button images, and disclaimer text. Image properties go through GetAssetV3 and the text
 * goes through GetTextAsset, each using a key derived from the private AssetName enum.
 * GetAllAssetNames lists every enum member for the base class.
 */
using Monosyne;
using Monosyne.Ext;
using Slots.Common.API;
using Slots.Common.Models;
using System.Linq;
using ZALVETIA.Common.Model.DynamicAssets;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Assets
{
    public class PersonalOfferNewLookAssets : DynamicAssetsBase
    {
        private enum AssetName
        {
            [Value("backgroundImage")]          Background,
            [Value("closeButtonUp")]            CloseButtonUp,
            [Value("closeButtonDown")]          CloseButtonDown,
            [Value("disclaimerText")]           DisclaimerText
        }

        public WebImageNode Background
        {
            get { return GetAssetV3(AssetName.Background.String()); }
        }

       

        public WebImageNode CloseButtonUp
        {
            get { return GetAssetV3(AssetName.CloseButtonUp.String()); }
        }

        public WebImageNode CloseButtonDown
        {
            get { return GetAssetV3(AssetName.CloseButtonDown.String()); }
        }

        public string DisclaimerText
        {
            get
            {
                // The null-coalescing fallback keeps the result non-null when the text asset is
                // missing.
                return GetTextAsset(AssetName.DisclaimerText.String()) ?? string.Empty;
            }
        }

        private WebImageNode GetAsset(AssetName name)
        {
            return GetAssetV3(name.String());
        }

        protected override string[] GetAllAssetNames()
        {
            // Produces four keys in declaration order, one per AssetName member.
            return System.Enum.GetValues(typeof(AssetName)).Cast<AssetName>().Select(asset => asset.String())
                .ToArray();
        }

        public PersonalOfferNewLookAssets(Game game, IDynamicAssetsService assetsService) : base(game, assetsService)
        {
        }

    }
}
