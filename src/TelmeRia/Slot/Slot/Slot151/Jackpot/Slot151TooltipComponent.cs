using TelmeRia.Shared.Slot.Components.InfoTooltip;

namespace TelmeRia.Slot.Slot.Slot151.Jackpot
{
    /// <summary>
    /// The jackpot info tooltip of slot 151 (and of 197 and 205, which reuse it): opened from the
    /// "btn_jackpot" button, as the sibling jackpot tooltips (Slot171's, Slot203's) are; not shown on start.
    /// </summary>
    internal class Slot151TooltipComponent : InfoTooltipComponent
    {
        public Slot151TooltipComponent() : base("btn_jackpot")
        {
        }
    }
}
