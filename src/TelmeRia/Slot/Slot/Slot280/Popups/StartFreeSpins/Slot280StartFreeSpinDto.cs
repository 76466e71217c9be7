/*
 * Extends the shared free-spin start data with a Slot280 game mode, which the start popup
 * controller passes to the popup's SetMode. The four integer values go unchanged to the base
 * constructor.
 */
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;

namespace TelmeRia.Slot.Slot.Slot280.Popups.StartFreeSpins
{
    internal class Slot280StartFreeSpinDto : FreeSpinStartDto
    {
        public Slot280GameMode Mode { get; }

        public Slot280StartFreeSpinDto(
            int currentFreeSpins,
            int totalFreeSpins,
            int freeSpinsAmount,
            int freeSpinModeId,
            Slot280GameMode mode
        )
            : base(currentFreeSpins, totalFreeSpins, freeSpinsAmount, freeSpinModeId)
        {
            Mode = mode;
        }
    }
}
