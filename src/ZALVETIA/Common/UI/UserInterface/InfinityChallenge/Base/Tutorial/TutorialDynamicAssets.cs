/*
 * Adds tutorial page images to the board game dynamic assets. GetAllAssetNames adds eight tutorial
 * page names to the base list so they are included alongside it. GetTutorialAssetPage fetches one
 * page's image by its page number.
 */
using System;
using System.Linq;
using ZALVETIA.Common.Managers.Challenges.BoardGames;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.DynamicAssets;
using Monosyne;
using Monosyne.Ext;
using Slots.Common.API;
using Slots.Common.Models;
using Slots.Common.SceneEngine;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.Tutorial
{
    public class TutorialDynamicAssets : BoardGameDynamicAssets
    {
        public WebImageNode GetTutorialAssetPage(int index)
        {
            // Builds the asset name from the page number. For example, index 3 gives
            // tutorialPage3Url, matching the names declared in AssetName for pages 1 to 8.
            var assetName = new System.Text.StringBuilder("tutorialPage")
                .Append(index)
                .Append("Url")
                .ToString();

            return GetAssetV3(assetName);
        }

        protected override string[] GetAllAssetNames()
        {
            var boardAssets = base.GetAllAssetNames();
            // Each enum member is turned into a string through EnumExtensions.String, and Union
            // then drops any name that already appears in the base list.
            var currentAssets = Enum.GetValues(typeof(AssetName)).Cast<AssetName>().Select(a => EnumExtensions.String(a)).ToArray();
            var union = currentAssets.Union(boardAssets);

            return union.ToArray();
        }
        
        public TutorialDynamicAssets(Game game, IDynamicAssetsService assetsService, IBoardGameFeaturedConfig config) : base(game, assetsService, config) { }
        
        /// <summary>
        /// Tutorial page names this class adds. Only their string values are used, through
        /// GetAllAssetNames.
        /// </summary>
        private enum AssetName
        {
            [Value("tutorialPage1Url")]
            TutorialPage1,
            [Value("tutorialPage2Url")]
            TutorialPage2,
            [Value("tutorialPage3Url")]
            TutorialPage3,
            [Value("tutorialPage4Url")]
            TutorialPage4,
            [Value("tutorialPage5Url")]
            TutorialPage5,
            [Value("tutorialPage6Url")]
            TutorialPage6,
            [Value("tutorialPage7Url")]
            TutorialPage7,
            [Value("tutorialPage8Url")]
            TutorialPage8,

        }

    }
}
