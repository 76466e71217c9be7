/*
 * Supplies the fixed settings for one board-game challenge through IBoardGameFeaturedConfig: the
 * game type, the feature flag that gates it, the user-center tab, its remote asset bundles, the
 * challenge group, the display name, the background and logo names, and the analytics error type.
 * Every member is a getter that returns constants, so instances hold no state and need no call
 * order.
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
    public class AmusementParkFeaturedConfig : IBoardGameFeaturedConfig
    {
        public InfinityChallengeGameType GameType => InfinityChallengeGameType.AMUSEMENT_PARK;

        public FeatureType FeatureType => FeatureType.InfinityChallengeSet4;

        public UserCenterTabButtonType TabButtonType => UserCenterTabButtonType.Vlad;

        public RemoteAssetsType RemoteAssetsType => RemoteAssetsType.InfinityChallengeAmusementPark;

        public RemoteAssetsType InfinityCommonAssets => RemoteAssetsType.InfinityChallengeCommonAssets;

        public ChallengesGroup ChallengesGroup => ChallengesGroup.AMUSEMENT_PARK;

        public string ChallengeName => "Fame of the Fair";

        public string DynamicBackgroundName => VladClonesDynamicAssets.BackgroundName;

        public string LogoName => VladClonesDynamicAssets.LogoName;

        public GameErrorsEventType EventStreamErrorType => GameErrorsEventType.infinity_challenge_amusement_park;

        /// <summary>
        /// Each read builds a new list and wraps it read-only, so callers get a fresh six-entry
        /// collection every time and cannot change it. The order runs from level 1 to level 3, with
        /// each level followed by its _RUNA board.
        /// </summary>
        public ReadOnlyCollection<InfinityChallengeBoardType> BoardTypesCollection =>
            new ReadOnlyCollection<InfinityChallengeBoardType>(new List<InfinityChallengeBoardType>
            {
                InfinityChallengeBoardType.INFCH_PARK_LEVEL_1,
                InfinityChallengeBoardType.INFCH_PARK_LEVEL_1_RUNA,
                InfinityChallengeBoardType.INFCH_PARK_LEVEL_2,
                InfinityChallengeBoardType.INFCH_PARK_LEVEL_2_RUNA,
                InfinityChallengeBoardType.INFCH_PARK_LEVEL_3,
                InfinityChallengeBoardType.INFCH_PARK_LEVEL_3_RUNA,
            });
    }
}
