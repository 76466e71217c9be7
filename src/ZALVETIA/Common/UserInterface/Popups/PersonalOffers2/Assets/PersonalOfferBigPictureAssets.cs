/*
 * Supplies the images and disclaimer text for a big-picture personal offer popup: a background,
 * released and pressed buy button states, a close button, and the disclaimer. Each public property
 * turns one AssetName member into its key and reads it from DynamicAssetsBase, while
 * GetAllAssetNames reports the same enum in full.
 */
using System.Linq;
using Slots.Common.Models;
using Monosyne;
using Monosyne.Ext;
using Slots.Common.API;
using ZALVETIA.Common.Model.DynamicAssets;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Assets
{
   public class PersonalOfferBigPictureAssets : DynamicAssetsBase
    {
        private enum AssetName
        {
            [Value("backgroundImage")] Background,
            [Value("buyButtonUp")] BuyButtonUp,
            [Value("buyButtonDown")] BuyButtonDown,
            [Value("closeButton")] CloseButton,
            [Value("disclaimerText")] DisclaimerText
        }

        public WebImageNode Background
        {
            get { return GetAssetV3(AssetName.Background.String()); }
        }

        public WebImageNode BuyButtonUp
        {
            get { return GetAssetV3(AssetName.BuyButtonUp.String()); }
        }

        public WebImageNode BuyButtonDown
        {
            get { return GetAssetV3(AssetName.BuyButtonDown.String()); }
        }

        public WebImageNode CloseButton
        {
            get { return GetAssetV3(AssetName.CloseButton.String()); }
        }

        public string DisclaimerText
        {
            get
            {
                // Falls back to an empty string when no disclaimer text is available, so the
                // result is never null.
                return GetTextAsset(AssetName.DisclaimerText.String()) ?? string.Empty;
            }
        }

        private WebImageNode GetAsset(AssetName name)
        {
            return GetAssetV3(name.String());
        }

        protected override string[] GetAllAssetNames()
        {
            // Reports all five keys in enum declaration order, and adding a member to AssetName
            // adds it here automatically.
            return System.Enum.GetValues(typeof(AssetName)).Cast<AssetName>().Select(asset => asset.String())
                .ToArray();
        }

        public PersonalOfferBigPictureAssets(Game game, IDynamicAssetsService assetsService) : base(game, assetsService)
        {
        }
    }
}
