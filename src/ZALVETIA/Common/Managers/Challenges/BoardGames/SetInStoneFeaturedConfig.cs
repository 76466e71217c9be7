/*
 * Supplies the fixed settings of the Set in Stone board-game challenge through
 * IBoardGameFeaturedConfig, gated by InfinityChallengeSet3. Each member is a constant getter, so
 * the object holds no state and any number of instances behave the same.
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
    public class SetInStoneFeaturedConfig : IBoardGameFeaturedConfig
    {
        public InfinityChallengeGameType GameType => InfinityChallengeGameType.SET_IN_STONE;

        public FeatureType FeatureType => FeatureType.InfinityChallengeSet3;

        public UserCenterTabButtonType TabButtonType => UserCenterTabButtonType.Vlad;

        public RemoteAssetsType RemoteAssetsType => RemoteAssetsType.InfinityChallengeSetInStone;

        /// <summary>
        /// This is the same common asset bundle that the other board-game configs use, alongside
        /// this game's own bundle.
        /// </summary>
        public RemoteAssetsType InfinityCommonAssets => RemoteAssetsType.InfinityChallengeCommonAssets;

        public ChallengesGroup ChallengesGroup => ChallengesGroup.SET_IN_STONE;

        public string ChallengeName => "Set in Stone";

        public string DynamicBackgroundName => VladClonesDynamicAssets.BackgroundName;

        public string LogoName => VladClonesDynamicAssets.LogoName;

        public GameErrorsEventType EventStreamErrorType => GameErrorsEventType.infinity_challenge_set_in_stone;

        /// <summary>
        /// The collection is rebuilt on every read as a read-only six-entry collection, with levels
        /// 1 to 3 each followed by its _RUNA board. Comparing two reads by reference gives false,
        /// since each read is a new object.
        /// </summary>
        public ReadOnlyCollection<InfinityChallengeBoardType> BoardTypesCollection =>
            new ReadOnlyCollection<InfinityChallengeBoardType>(new List<InfinityChallengeBoardType>
            {
                InfinityChallengeBoardType.INFCH_SIS_LEVEL_1,
                InfinityChallengeBoardType.INFCH_SIS_LEVEL_1_RUNA,
                InfinityChallengeBoardType.INFCH_SIS_LEVEL_2,
                InfinityChallengeBoardType.INFCH_SIS_LEVEL_2_RUNA,
                InfinityChallengeBoardType.INFCH_SIS_LEVEL_3,
                InfinityChallengeBoardType.INFCH_SIS_LEVEL_3_RUNA,
            });
    }
}
