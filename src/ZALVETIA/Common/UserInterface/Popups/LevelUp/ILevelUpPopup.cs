/*
 * Declares the level-up popup and the toaster contract that IMachineUnlockedToaster extends. The
 * popup holds a level number and shows coin and status-point amounts. It switches the collect
 * button and coin visuals between named states, exposes container nodes for boost-mode widgets,
 * and offers several level-up burst animations. Collect returns a Task, while Collected is a
 * separate event.
 */
using ZALVETIA.Common.Model.BoostMode.Model;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Navigation;
using Slots.Common.Screen;
using Slots.Common.StagesBase;
using System;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UserInterface.Popups.LevelUp
{
    public interface ILevelUpPopup : IPopupV3<Unit>, IChangeOrientationSupport, INavigationBackSupport
    {
        int Level { get; set; }

		event Action Collected;

        void SetStatusPointsVisible(bool value);
        void SetStatusPoints(long value);

        void SetCoinsAmount(long value);

        void CollectBtn_Up();
        void CollectBtn_UpSplitted();
        void CollectBtn_Transition();

        void Coins_Boosted();
        void Coins_NotBoosted();

		ContainerNode BoostHookHolder { get; }
		ContainerNode BoostIndicatorHolder { get; }
		ContainerNode BoostButtonHolder { get; }
        ContainerNode BoostInfoLineHolder { get; }
        ContainerNode BoostAnimationHolder { get; }
		ContainerNode BoostAreYouSureHolder { get; }

		void ShowLevelUpBoomSpecial(char levelValue);
		void ShowLevelUpBoomEven();
		void ShowLevelUpBoomOdd();
		void ShowTenthLevelUp();

		Task Collect();

        void SetBoostModeState(BoostType boostType);
	}

    /// <summary>
    /// ShowAsync takes a CancellationToken so the caller can stop the showing early.
    /// </summary>
    public interface ILevelUpToaster
    {
        UiControl ToasterControl { get; }
        Task ShowAsync(System.Threading.CancellationToken token);
    }
}
