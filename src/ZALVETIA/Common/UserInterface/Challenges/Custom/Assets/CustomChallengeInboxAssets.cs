/*
 * Exposes the challenge inbox's background and ribbon images from dynamic assets. Each is looked
 * up through the inherited GetAssetV3 by its AssetName's String() key, and GetAllAssetNames
 * reports the same keys to the base class.
 */
using ZALVETIA.Common.Model.DynamicAssets;
using Monosyne;
using Slots.Common.API;
using Slots.Common.Models;
using System;
using System.Linq;
using Monosyne.Ext;

namespace ZALVETIA.Common.UserInterface.Challenges.Custom.Assets
{
    public class CustomChallengeInboxAssets : DynamicAssetsBase
    {
        /// <summary>
        /// Expression-bodied, so each read does a fresh lookup instead of caching the node.
        /// </summary>
        public WebImageNode InboxBackground => GetAsset(AssetName.InboxBackground);
        public WebImageNode InboxRibbon => GetAsset(AssetName.InboxRibbon);

        private WebImageNode GetAsset(AssetName name)
        {
            return GetAssetV3(name.String());
        }

        protected override string[] GetAllAssetNames()
        {
            // Built from Enum.GetValues, so every AssetName member is listed and a new member
            // needs no change here.
            return Enum.GetValues(typeof(AssetName))
                .Cast<AssetName>()
                .Select(asset => asset.String())
                .ToArray();
        }

        #region Constructor

        public CustomChallengeInboxAssets(Game game, IDynamicAssetsService assetsService) : base(game, assetsService)
        {
        }

        #endregion

        #region Asset Names

        private enum AssetName
        {
            [Value("inboxBackground")]
            InboxBackground,
            [Value("inboxRibbon")]
            InboxRibbon
        }

        #endregion
    }
}
