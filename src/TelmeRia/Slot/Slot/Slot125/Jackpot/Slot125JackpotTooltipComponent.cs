/*
 * Jackpot tooltip component bound to "btn_jackpot". It creates a Slot125InfoTooltip and passes the
 * denomination panel to it, so the tooltip's show and hide animations follow whether the mega
 * jackpot is active.
 */
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Slot.CheatArea;
using Monosyne.Components;

namespace TelmeRia.Slot.Slot.Slot125.Jackpot
{
    internal class Slot125JackpotTooltipComponent : InfoTooltipComponent
    {
        private readonly Slot125DenominationPanelComponent _denominationPanel;

        public Slot125JackpotTooltipComponent(Slot125DenominationPanelComponent denominationPanel) : base("btn_jackpot")
        {
            _denominationPanel = denominationPanel;
        }

        protected override InfoTooltip CreateTooltip(GameComponent button, GameComponent tooltip)
        {
            return new Slot125InfoTooltip(MachineEnvironment.Game, button, tooltip, MachineEnvironment.CheatArea, _denominationPanel);
        }
    }
}
