/*
 * Tooltip component on the "tooltip_btn" node that toggles via the "show_tooltip" and
 * "hide_tooltip" states, with the cheat area passed in.
 */
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using Monosyne.Components;

namespace TelmeRia.Slot.Slot.Slot221.Jackpot
{
    internal class Slot221JackpotTooltipComponent : InfoTooltipComponent
    {
        public Slot221JackpotTooltipComponent()
            : base("tooltip_btn")
        {}

        protected override InfoTooltip CreateTooltip(GameComponent button, GameComponent tooltip)
        {
            return new InfoTooltip(MachineEnvironment.Game, button, tooltip, MachineEnvironment.CheatArea, "show_tooltip", "hide_tooltip");
        }
    }
}
