/*
 * Converts a start-game message with the base converter. When the embedded spin is in free spins,
 * it replaces the shared sticky-icon record with that spin's sticky indexes, so the next spin
 * conversion substitutes those cells. Otherwise the record is left as it was.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI.Providers;
using TelmeRia.Slot.Slot.Slot170.Helpers;
using Slots.Common.API.Model.Machine;
using TelmeRia.Slot.Interfaces;

namespace TelmeRia.Slot.Slot.Slot170
{
    internal class Slot170StartGameResponseProvider : StartGameResponseProvider
    {
        private readonly IStickyIconHelper _stickyIconHelper;

        public Slot170StartGameResponseProvider(IStickyIconHelper stickyIconHelper)
        {
            _stickyIconHelper = stickyIconHelper;
        }

        public override TelmeRia.Core.ReelNetAPI.StartGameResponse ConvertObject(
            Slots.Common.API.Model.Machine.StartGameResponse gameResponse)
        {
            var response = base.ConvertObject(gameResponse);
            if (response.SpinResponse.FreeSpins.Count == 0)
                return response;

            // Clearing first keeps positions from an earlier session out of the new record.
            _stickyIconHelper.ResetStickedIcons();
            response.SpinResponse.StickyIndexes.ForEach(i => _stickyIconHelper.SetStickyIcon(i));
            return response;
        }
    }
}
