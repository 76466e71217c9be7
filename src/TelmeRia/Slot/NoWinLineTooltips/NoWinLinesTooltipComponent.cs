using TelmeRia.Shared.Slot.Components.InfoTooltip;

namespace TelmeRia.Slot.NoWinLineTooltips
{
    /// <summary>
    /// The info tooltip of a slot that draws no pay lines (it pays by ways), opened by its button
    /// in the slot scene. The button id is the one Slot260's info tooltip uses: no part names this
    /// one's.
    /// </summary>
    public class NoWinLinesTooltipComponent : InfoTooltipComponent
    {
        public NoWinLinesTooltipComponent() : base("tooltip_btn")
        {
        }
    }
}
