/*
 * Declares the shared factory for board challenge UI. It offers a generic async
 * create-and-initialize method constrained to UiControl and a remote assets id setter. It also has
 * typed async builders for the map, board, indicator, reward, mission, shrinking card, avatar,
 * tutorial, error, skip card purchase and mission complete popups, and for the transition screen.
 * IInfinityChallengeUiControlFactory and IVladGameUiControlFactory extend it.
 */
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base
{
    public interface IBoardChallengeGameUiControlFactory
    {
        #region Public functions

        /// <summary>
        /// Attribute values arrive as a params array, so any number of them may be passed,
        /// including none.
        /// </summary>
        Task<T> CreateAndInitializeAsync<T>(params object[] attributeValues) where T : Slots.Common.Screen.UiControl;

        void SetRemoteAssetsId(long assetsId);

        Task<Map.IInfinityChallengeMapScreen> InfinityChallengeMapScreenAsync();

        Task<Board.IInfinityChallengeBoardUiControl> InfinityChallengeBoardScreenAsync(Slots.Common.Infinity.InfinityChallengeBoardType boardType);

        Task<InfinityGame.IBoardGameChallengeIndicatorScreen> InfinityChallengeIndicatorScreenAsync(ZALVETIA.Common.Model.Challenges.ChallengeInfo challengeInfo, ZALVETIA.Common.UI.UserInterface.Challenges.IndicatorMode indicatorMode, bool additionalCollectiblesPrize);

        /// <summary>
        /// Takes the spin option, the reward SKU, a ready-made reward icon and a flag for rewards
        /// with duration.
        /// </summary>
        Task<BoardUI.Reward.IInfinityChallengeRewardPopup> InfinityChallengeRewardPopupAsync(Slots.Common.Infinity.InfinityChallengeSpinOption spinOption, Slots.Common.PaymentsV2.SkuId rewardSkuId, Slots.Common.Screen.LayoutElementUiControlBase rewardIcon, bool isRewardWithDuration);

        Task<BoardUI.Mission.IInfinityChallengeMissionPopup> InfinityChallengeMissionPopupAsync();

        Task<BoardUI.Mission.IInfinityChallengeShrinkingCard> InfinityChallengeShrinkingCardAsync();

        Task<Character.ICharacter> BoardUserAvatarAsync(string avatarId, string userSnId);

        Task<Tutorial.IInfinityChallengeTutorialPopup> InfinityChallengeTutorialPopupAsync(Slots.Common.Infinity.InfinityReward infinityReward);

        Task<BoardUI.ErrorPopup.IInfinityChallengeErrorPopup> InfinityChallengeErrorPopupAsync();

        /// <summary>
        /// Unlike its neighbours, it is synchronous and returns a scroll item for the given index
        /// and chest icon.
        /// </summary>
        Monosyne.MVC.IScrollItem InfinityChallengeTutorialItem(int index, Slots.Common.Screen.LayoutElementUiControlBase chestIcon);

        Task<BoardUI.SkipCardPurchasePopup.ISkipCardPurchasePopup> SkipCardPurchasePopupAsync();

        Task<BoardUI.MissionComplete.InfinityChallengeCompleteMissionPopupBase> InfinityChallengeCompleteMissionPopupAsync();

        Task<BoardUI.BoardTransitionPopup.BoardGameTransitionScreen> TransitionScreenAsync();
        #endregion
    }
}
