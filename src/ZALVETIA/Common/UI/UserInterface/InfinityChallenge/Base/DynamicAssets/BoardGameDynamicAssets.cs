using Monosyne;
using Slots.Common.API;
using ZALVETIA.Common.Managers.Challenges.BoardGames;
using ZALVETIA.Common.Model.DynamicAssets;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.DynamicAssets
{
    /// <summary>
    /// The remote assets common to a board game: the background and the logo that its featured config names.
    /// Subclasses (TutorialDynamicAssets) add their own names to these.
    /// </summary>
    public class BoardGameDynamicAssets : DynamicAssetsBase
    {
        private readonly IBoardGameFeaturedConfig _config;

        public BoardGameDynamicAssets(Game game, IDynamicAssetsService assetsService, IBoardGameFeaturedConfig config)
            : base(game, assetsService)
        {
            _config = config;
        }

        protected override string[] GetAllAssetNames()
        {
            return new[] { _config.DynamicBackgroundName, _config.LogoName };
        }
    }
}
