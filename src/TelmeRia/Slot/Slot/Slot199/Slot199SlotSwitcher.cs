/*
 * Turns reel engines on or off by re-spin mode and game zone, pairing engine i with mapping i.
 */
using System.Collections.Generic;
using TelmeRia.Core;

namespace TelmeRia.Slot.Slot.Slot199
{
    internal class Slot199SlotSwitcher
    {
        private readonly IList<ReelEngine> _reelEngines;
        private readonly IList<Slot199ReelMapping> _reelMappings;

        public Slot199SlotSwitcher(IList<ReelEngine> reelEngines, IList<Slot199ReelMapping> reelMappings)
        {
            _reelEngines = reelEngines;
            _reelMappings = reelMappings;
        }

        public void SwitchEngines(bool isReSpinActive, int gameZone)
        {
            for (var i = 0; i < _reelMappings.Count; i++)
            {
                if (_reelMappings[i].GameZoneId == 0)
                {
                    // For zone-0 mappings, engine 0 runs only outside re-spins, and every other
                    // zone-0 engine runs only during them.
                    _reelEngines[i].Active = i == 0 ? !isReSpinActive : isReSpinActive;
                }
                else
                {
                    // Zones unlock cumulatively: game zone 2 activates mappings with ids 1 and 2
                    // but not 3.
                    _reelEngines[i].Active = gameZone >= _reelMappings[i].GameZoneId;
                }
            }
        }
    }
}
