/*
 * Declares the challenge map screen, which combines index navigation, the shared tutorial and
 * close events, a popup with a Unit result, and background sound. It adds map shown and board
 * click events, a grand reward layout, async initialization with remaining time and locations, and
 * location refresh methods.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.Map
{
    public interface IInfinityChallengeMapScreen : ZALVETIA.Common.UserInterface.Widgets.SwipeTable.IChangeIndexNavigationControl, IInfinityChallengeScreen, Slots.Common.StagesBase.IPopupV3<Monosyne.Unit>, Slots.Common.StagesBase.IBackgroundSound
    {
        #region Events

        event Action MapShowedCompletely;
        event Action OnBoardClicked;

        #endregion

        #region Properties

        Monosyne.Scene.V3.Layout.LinearLayoutGroupNode GrandRewardHolder { get; }

        #endregion

        #region Public functions

        Task InitializeAsync(DateTime remainingTime, IList<Slots.Common.Infinity.InfinityChallengeLocation> locationsInfo);

        void UpdateMapLocation();

        void UpdateLocationsProgress(IList<Slots.Common.Infinity.InfinityChallengeLocation> locationsInfo);

        /// <summary>
        /// Omitting the argument asks for the Regular board's button.
        /// </summary>
        Monosyne.Scene.V3.Widgets.ButtonNode GetBoardButton(Slots.Common.Infinity.InfinityChallengeBoardType boardType = Slots.Common.Infinity.InfinityChallengeBoardType.Regular);

        #endregion
    }
}
