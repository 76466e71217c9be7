/*
 * Keeps the re-spins mode and reads it from a spin response. It also asks the free spins holder
 * for the free spins mode, because that changes the result. IDs 0 to 4 map to modes 1 to 4 and the
 * giant reel mode. Unknown IDs give mode 1.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;

using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders
{
    internal class Slot280ReSpinsModeHolder : Slot280AbstractSlotModeHolder
    {
        private readonly Slot280FreeSpinsModeHolder _freeSpinsModeHolder;

        protected override Slot280GameMode DefaultMode => Slot280GameMode.ReSpinsMode1;

        public Slot280ReSpinsModeHolder(Slot280FreeSpinsModeHolder freeSpinsModeHolder)
        {
            _freeSpinsModeHolder = freeSpinsModeHolder;
        }

        protected override IReadOnlyDictionary<int, Slot280GameMode> GetServerModeMapping()
        {
            return new Dictionary<int, Slot280GameMode>
            {
                { -1, DefaultMode },
                { 0, Slot280GameMode.ReSpinsMode1 },
                { 1, Slot280GameMode.ReSpinsMode2 },
                { 2, Slot280GameMode.ReSpinsMode3 },
                { 3, Slot280GameMode.ReSpinsMode4 },
                { 4, Slot280GameMode.ReSpinsMode2GiantReel },
            };
        }

        public override Slot280GameMode GetModeFromServerResponse(SpinResponse response)
        {
            var modeId = response.ReSpinModeId;

            var regularMode = _serverModeMapping.Any(x => x.Key == modeId) ? _serverModeMapping.First(x => x.Key == modeId).Value : DefaultMode;
            // This reads the free spins mode from the same response and doesn't change that
            // holder's current mode.
            var freeSpinsMode = _freeSpinsModeHolder.GetModeFromServerResponse(response);

            // This check comes before the bonus check. A re-spin ID of 1 with a free spin ID of 1
            // gives ReSpinsMode2GiantReel even when IsBonus is set.
            if (regularMode == Slot280GameMode.ReSpinsMode2 && freeSpinsMode == Slot280GameMode.FreeSpinsMode2)
                return Slot280GameMode.ReSpinsMode2GiantReel;

            // Any bonus response that isn't the giant reel case gives ReSpinsMode3, whatever its
            // re-spin ID. For example, ID 0 with IsBonus gives ReSpinsMode3, not ReSpinsMode1.
            if (response.IsBonus)
                return Slot280GameMode.ReSpinsMode3;

            return regularMode;
        }
    }
}
