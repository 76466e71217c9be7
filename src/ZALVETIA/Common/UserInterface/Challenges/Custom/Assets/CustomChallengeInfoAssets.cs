/*
 * Follows the inbox assets' pattern with a single view-prizes image. The property looks the asset
 * up through GetAssetV3 by the enum member's String() key, and GetAllAssetNames reports every enum
 * key to the base class.
 */
using ZALVETIA.Common.Model.DynamicAssets;
using Monosyne;
using Monosyne.Ext;
using Slots.Common.API;
using Slots.Common.Models;
using System;
using System.Linq;

namespace ZALVETIA.Common.UserInterface.Challenges.Custom.Assets
{
    public class CustomChallengeInfoAssets : DynamicAssetsBase
    {
        public WebImageNode ViewPrizes => GetAsset(AssetName.ViewPrizes);

        private WebImageNode GetAsset(AssetName name)
        {
            return GetAssetV3(name.String());
        }

        protected override string[] GetAllAssetNames()
        {
            // Enumerates the whole AssetName enum, which has one member, so this yields a
            // one-element array.
            return Enum.GetValues(typeof(AssetName))
                .Cast<AssetName>()
                .Select(asset => asset.String())
                .ToArray();
        }

        #region Constructor

        public CustomChallengeInfoAssets(Game game, IDynamicAssetsService assetsService) : base(game, assetsService)
        {
        }

        #endregion

        #region Asset Names

        private enum AssetName
        {
            [Value("viewPrizes")]
            ViewPrizes
        }

        #endregion
    }
}
