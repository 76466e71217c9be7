/*
 * Chooses a wild-reels configuration index from the current response and enables it, without
 * calling the base initialization. The index is -1 when there is no response or no current free
 * spins. Otherwise it is the free-spin mode id modulo the number of configurations.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot119.FreeSpins;
using ReelsEngine;
using SpinResponse = TelmeRia.Core.ReelNetAPI.SpinResponse;

namespace TelmeRia.Slot.Slot.Slot164
{
    internal class Slot164SmartFakeReelsProvider : Slot119SmartFakeReelsProvider
    {
        private readonly List<List<int>> _wildReelsConfiguration;

        public Slot164SmartFakeReelsProvider(IList<IIconEnumerator> multiIconEnumerators, List<List<int>> wildReelsConfiguration) : base(multiIconEnumerators)
        {
            _wildReelsConfiguration = wildReelsConfiguration;
        }

        public override void InitSmartFakeReels(SpinResponse current)
        {
            var wildReelArrId = GetWildReelsArrId(current);
            EnableWildReels(wildReelArrId);
        }

        private int GetWildReelsArrId(SpinResponse current)
        {
            if (current == null || current.CurrentFreeSpins == 0)
            {
                return -1; //  invalid index
            }

            // Example: with 5 configurations, mode id 7 gives 2. An empty configuration list makes
            // the modulo throw, and a negative mode id gives a negative index.
            return current.freeSpinModeId % _wildReelsConfiguration.Count;
        }
    }
}
