/*
 * Keeps the free spins mode and reads it from the free spin mode ID in a spin response. IDs 0 to 3
 * map to modes 1 to 4, and -1 or any unknown ID gives mode 1.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;

using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders
{
    internal class Slot280FreeSpinsModeHolder : Slot280AbstractSlotModeHolder
    {
        protected override Slot280GameMode DefaultMode => Slot280GameMode.FreeSpinsMode1;

        protected override IReadOnlyDictionary<int, Slot280GameMode> GetServerModeMapping()
        {
            return new Dictionary<int, Slot280GameMode>
            {
                { -1, DefaultMode },
                { 0, Slot280GameMode.FreeSpinsMode1 },
                { 1, Slot280GameMode.FreeSpinsMode2 },
                { 2, Slot280GameMode.FreeSpinsMode3 },
                { 3, Slot280GameMode.FreeSpinsMode4 },
            };
        }

        public override Slot280GameMode GetModeFromServerResponse(SpinResponse response)
        {
            // With ID 2 the result is FreeSpinsMode3. With ID 9 it is FreeSpinsMode1.
            var mode = response.freeSpinModeId;
            if (!_serverModeMapping.Any(x => x.Key == mode))
                return DefaultMode;

            return _serverModeMapping.First(x => x.Key == mode).Value;
        }
    }
}
