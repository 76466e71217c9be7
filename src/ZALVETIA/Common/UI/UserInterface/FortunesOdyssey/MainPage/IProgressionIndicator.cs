/*
 * Declares a progression indicator that raises a tooltip click event and returns the container
 * holding that tooltip.
 */
using System;

namespace ZALVETIA.Common.UI.UserInterface.FortunesOdyssey.MainPage
{
    public interface IProgressionIndicator
    {
        #region Events

        event Action ProgressionTooltipClick;

        #endregion

        #region Public functions

        Monosyne.Scene.V3.ContainerNode GetProgressionTooltipHolder();

        #endregion
    }
}
