/*
 * Declares a map location control with its container node, map shown and board click events, an
 * initializer from location info, and a button getter for each board type.
 */
using System;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.Map.Location
{
    public interface ILocationUiControl
    {
        #region Properties

        Monosyne.Scene.V3.ContainerNode Node { get; }

        #endregion

        #region Events

        event Action MapShowed;

        event Action OnBoardClicked;

        #endregion

        #region Public functions

        void InitializeData(Slots.Common.Infinity.InfinityChallengeLocation locationInfo);

        Monosyne.Scene.V3.Widgets.ButtonNode GetBoardButton(Slots.Common.Infinity.InfinityChallengeBoardType boardType);

        #endregion
    }
}
