/*
 * Supplies the fixed settings of the Octopus Treasure board-game challenge through
 * IBoardGameFeaturedConfig, gated by the InfinityChallengeSet1 feature. All members are constant
 * getters. Apart from the game type, feature, asset bundle, group, name and error type, the values
 * match the other board-game configs: they share the Vlad tab, the common asset bundle, and the
 * VladClonesDynamicAssets background and logo.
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
    public class OctopusFeaturedConfig : IBoardGameFeaturedConfig
    {
        public InfinityChallengeGameType GameType => InfinityChallengeGameType.OCTOPUS_TREASURE;

        public FeatureType FeatureType => FeatureType.InfinityChallengeSet1;

        public UserCenterTabButtonType TabButtonType => UserCenterTabButtonType.Vlad;

        public RemoteAssetsType RemoteAssetsType => RemoteAssetsType.InfinityChallengeOctopus;

        public RemoteAssetsType InfinityCommonAssets => RemoteAssetsType.InfinityChallengeCommonAssets;

        public ChallengesGroup ChallengesGroup => ChallengesGroup.OCTOPUS_TREASURE;

        public string ChallengeName => "Octopus Treasure";

        public string DynamicBackgroundName => VladClonesDynamicAssets.BackgroundName;

        public string LogoName => VladClonesDynamicAssets.LogoName;

        public GameErrorsEventType EventStreamErrorType => GameErrorsEventType.infinity_challenge_octopus;

        /// <summary>
        /// A new read-only wrapper over a new list is built on every access. It holds seven boards
        /// in the order written, which, unlike the level-based configs, does not place each board
        /// next to its _RUNA variant.
        /// </summary>
        public ReadOnlyCollection<InfinityChallengeBoardType> BoardTypesCollection =>
            new ReadOnlyCollection<InfinityChallengeBoardType>(new List<InfinityChallengeBoardType>
            {
                InfinityChallengeBoardType.INFCH_OCTOPUS_SALON,
                InfinityChallengeBoardType.INFCH_OCTOPUS_CABINET,
                InfinityChallengeBoardType.INFCH_OCTOPUS_KITCHEN,
                InfinityChallengeBoardType.INFCH_OCTOPUS_KITCHEN_RUNA,
                InfinityChallengeBoardType.INFCH_OCTOPUS_BATTHROOM,
                InfinityChallengeBoardType.INFCH_OCTOPUS_CABINET_RUNA,
                InfinityChallengeBoardType.INFCH_OCTOPUS_SALON_RUNA,
            });
    }
}
