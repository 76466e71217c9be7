/*
 * Gives the slot 137 jackpot tooltip this slot's own auto-hide time.
 */
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Slot.Slot.Slot137.Jackpot;
using TelmeRia.Slot.SlotCommon.Slot242;
using Monosyne.Components;

namespace TelmeRia.Slot.Slot.Slot242.Jackpot
{
    /// <summary>
    /// The jackpot info tooltip of slot 137's button, hidden after the config's auto-hide time.
    /// </summary>
    internal class Slot242JackpotTooltipComponent : Slot137BaseJackpotTooltipComponent
    {
        private readonly Slot242Config _slotConfig;

        public Slot242JackpotTooltipComponent(Slot242Config slotConfig)
        {
            _slotConfig = slotConfig;
        }

        protected override InfoTooltip CreateTooltip(GameComponent button, GameComponent tooltip)
        {
            // The base supplies the button and tooltip. The game and cheat area come from the
            // machine environment, and the time comes from the Regular section of Slot242Config.
            return new Slot137InfoTooltip(MachineEnvironment.Game, button, tooltip, MachineEnvironment.CheatArea,
                _slotConfig.Regular.JackpotTooltipAutoHideTime);
        }
    }
}
