/*
 * Shows the btn_jackpot info tooltip at start only when the Stop response holds no free spins.
 */
using TelmeRia.Shared.Slot.Components.InfoTooltip;

namespace TelmeRia.Slot.Slot.Slot141.Denomination
{
    internal class Slot141TooltipComponent : InfoTooltipComponent
    {
        protected override bool ShowOnStartCondition => GameStateMachine.Stop.CurrentResponse.FreeSpins.Count == 0;

        public Slot141TooltipComponent() : base("btn_jackpot")
        {
        }
    }
}
