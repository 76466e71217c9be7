using Monosyne;
using Monosyne.Scene.V3;
using ZALVETIA.Common.Model.Challenges;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.MissionComplete
{
    /// <summary>
    /// Base of a board game's mission-complete popup, as IBoardChallengeGameUiControlFactory gives it; each
    /// game's popup shows the mission it is initialized with.
    /// </summary>
    public abstract class InfinityChallengeCompleteMissionPopupBase : PopupV3Layout<Unit>, IInfinityChallengeCompleteMissionPopup<Unit>
    {
        protected InfinityChallengeCompleteMissionPopupBase(ContainerNode node) : base(node)
        {
        }

        public abstract void InitializeData(string imageUrl, string name, string missionType, IChallengesImageManager imageManager);
    }
}
