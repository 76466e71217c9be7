/*
 * Keeps the base game mode and reads it from a spin response. Server zone IDs 0 to 4 map to the
 * mixed mode and modes 1 to 4. Any other zone falls back to the mixed mode.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;

using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders
{
    internal class Slot280BaseGameModeHolder : Slot280AbstractSlotModeHolder
    {
        protected override Slot280GameMode DefaultMode => Slot280GameMode.BaseGameMixedMode;

        protected override IReadOnlyDictionary<int, Slot280GameMode> GetServerModeMapping()
        {
            return new Dictionary<int, Slot280GameMode>
            {
                { 0, Slot280GameMode.BaseGameMixedMode },
                { 1, Slot280GameMode.BaseGameMode1 },
                { 2, Slot280GameMode.BaseGameMode2 },
                { 3, Slot280GameMode.BaseGameMode3 },
                { 4, Slot280GameMode.BaseGameMode4 },
            };
        }

        public override Slot280GameMode GetModeFromServerResponse(SpinResponse response)
        {
            // This is the server ID of the default mode, here 0, passed to GetActiveGameZone with
            // the response.
            var defaultGameMode = _serverModeMapping.First(x => x.Value == DefaultMode).Key;
            var zone = response.GetActiveGameZone(defaultGameMode);

            // With zone 3 the result is BaseGameMode3. With zone 7, which has no key, it is
            // BaseGameMixedMode.
            if (!_serverModeMapping.Any(x => x.Key == zone))
                return DefaultMode;

            return _serverModeMapping.First(x => x.Key == zone).Value;
        }
    }
}
