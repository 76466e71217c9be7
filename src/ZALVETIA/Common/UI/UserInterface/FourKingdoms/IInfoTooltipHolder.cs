/*
 * Declares a holder that raises an info tooltip click event and returns the container for that
 * tooltip.
 */
using System;

namespace ZALVETIA.Common.UI.UserInterface.FourKingdoms
{
    public interface IInfoTooltipHolder
    {
        #region Events

        event Action InfoTooltipClick;

        #endregion

        #region Public functions

        Monosyne.Scene.V3.ContainerNode GetInfoTooltipHolder();

        #endregion
    }
}
