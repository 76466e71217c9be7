/*
 * Supplies reel icons for the regular engine. Initial reels are random wrapped view reels built
 * from the configured regular icon ids and the engine's line and reel counts. Random icons are
 * drawn from the same id list for every reel index.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot278.Configuration;
using Monosyne.Ext.Utils;

namespace TelmeRia.Slot.Slot.Slot278.Icons
{
    class Slot278IconEnumeratorComponent : MultiEngineIconEnumeratorComponent
    {
        private readonly ISlot278Config _config;

        public Slot278IconEnumeratorComponent(ISlot278Config config)
        {
            _config = config;
        }

        protected override List<List<int>> GetInitialReels => GetInitialReelsFromConfig();

        /// <summary>
        /// The empty override means nothing happens here when general free spins start.
        /// </summary>
        protected override void OnStartGeneralFreeSpins(SpinResponse spinResponse)
        {
        }

        protected override System.Func<int, int> GetIconsRandomFunc(int index)
        {
            // Both the reel index and the function's input are ignored; each call picks a random
            // element from the regular icon ids.
            return i => _config.RegularIconIds.RandomElement();
        }

        private List<List<int>> GetInitialReelsFromConfig()
        {
            var parameters = _multiSlotParams.Params[_config.RegularEngineIndex];

            return ViewReelsExtensions.RandomizeAndWrapInViewReels(_config.RegularIconIds, parameters.LineCount, parameters.ReelCount);
        }
    }
}
