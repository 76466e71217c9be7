using TelmeRia.Shared.Slot.Components.InfoTooltip;

namespace TelmeRia.Slot.Slot.Slot111
{
    /// <summary>
    /// Slot111's info tooltip, opened from the info button ("info_button", the common one).
    /// </summary>
    internal class Slot111TooltipComponent : InfoTooltipComponent
    {
    }
}
