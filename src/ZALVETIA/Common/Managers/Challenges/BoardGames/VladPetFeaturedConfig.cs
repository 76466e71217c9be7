/*
 * Supplies the fixed settings of the Adopt a Pup board-game challenge through
 * IBoardGameFeaturedConfig, gated by InfinityChallengeSet5 and tied to the ADOPET game type and
 * challenge group. Every member is a constant getter with no shared state.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Slots.Common.Analytics.EventStreaming;
using Slots.Common.API.Model.Challenges;
using Slots.Common.FeatureChecker;
using Slots.Common.Infinity;
using ZALVETIA.Common.UI.Model.UserCenter;
using Slots.Common.RemoteResource.Assets.Model;
using ZALVETIA.Common.UI.Model.BoardGames;

namespace ZALVETIA.Common.Managers.Challenges.BoardGames
{
    public class VladPetFeaturedConfig : IBoardGameFeaturedConfig
    {
        public InfinityChallengeGameType GameType => InfinityChallengeGameType.ADOPET;

        public FeatureType FeatureType => FeatureType.InfinityChallengeSet5;

        public UserCenterTabButtonType TabButtonType => UserCenterTabButtonType.Vlad;

        /// <summary>
        /// This is the game-specific asset bundle; the common bundle that follows is shared with
        /// the other board-game configs.
        /// </summary>
        public RemoteAssetsType RemoteAssetsType => RemoteAssetsType.InfinityChallengeAdopt;

        public RemoteAssetsType InfinityCommonAssets => RemoteAssetsType.InfinityChallengeCommonAssets;

        public ChallengesGroup ChallengesGroup => ChallengesGroup.ADOPET;

        public string ChallengeName => "Adopt a Pup";

        public string DynamicBackgroundName => VladClonesDynamicAssets.BackgroundName;

        public string LogoName => VladClonesDynamicAssets.LogoName;

        public GameErrorsEventType EventStreamErrorType => GameErrorsEventType.infinity_challenge_adopt;

        /// <summary>
        /// The collection is built anew on each access: six boards, with levels 1 to 3 each
        /// followed by its _RUNA board, wrapped read-only so no caller can add or remove entries.
        /// </summary>
        public ReadOnlyCollection<InfinityChallengeBoardType> BoardTypesCollection =>
            new ReadOnlyCollection<InfinityChallengeBoardType>(new List<InfinityChallengeBoardType>
            {
                InfinityChallengeBoardType.INFCH_ADOPT_LEVEL_1,
                InfinityChallengeBoardType.INFCH_ADOPT_LEVEL_1_RUNA,
                InfinityChallengeBoardType.INFCH_ADOPT_LEVEL_2,
                InfinityChallengeBoardType.INFCH_ADOPT_LEVEL_2_RUNA,
                InfinityChallengeBoardType.INFCH_ADOPT_LEVEL_3,
                InfinityChallengeBoardType.INFCH_ADOPT_LEVEL_3_RUNA,
            });
    }
}
