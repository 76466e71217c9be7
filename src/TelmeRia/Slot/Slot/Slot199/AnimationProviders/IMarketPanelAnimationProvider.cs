using Monosyne.Actions.Interval;
using System;

namespace TelmeRia.Slot.Slot.Slot199.AnimationProviders
{
    /// <summary>
    /// Convecntion for Market Panel state animations
    /// </summary>
    internal interface IMarketPanelAnimationProvider
    {
        /// <summary>
        /// Builds an update action for a state; setAction is optional and defaults to null.
        /// </summary>
        AbstractIntervalAction GetUpdateAction(IActionStateProvider stateProvider, string updateState, System.Action setAction = null);
    }
}
