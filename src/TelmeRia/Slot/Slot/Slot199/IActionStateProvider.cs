using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot199
{
    /// <summary>
    /// Returns action be string id
    /// </summary>
    internal interface IActionStateProvider
    {
        /// <summary>
        /// Returns the action for a given state string.
        /// </summary>
        AbstractIntervalAction GetActionByState(string state);
    }
}
