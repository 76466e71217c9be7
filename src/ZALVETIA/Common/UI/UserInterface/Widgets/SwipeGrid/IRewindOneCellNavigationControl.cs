/*
 * Declares a one-cell navigation control with four parameterless click events and an
 * UpdateControls call that takes the grid's current Index.
 */
using System;
using Monosyne.MVC;
using Index = Monosyne.MVC.Index;

namespace ZALVETIA.Common.UI.UserInterface.Widgets.SwipeGrid
{
    public interface IRewindOneCellNavigationControl
    {
        event Action UpClicked;

        event Action DownClicked;

        event Action LeftClicked;

        event Action RightClicked;

        void UpdateControls(Index index);
    }
}
