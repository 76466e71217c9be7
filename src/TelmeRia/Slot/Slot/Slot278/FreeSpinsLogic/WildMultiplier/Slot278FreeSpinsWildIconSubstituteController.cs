/*
 * Replaces wild icons on selected reels with the icon that matches each reel's current multiplier,
 * and plays a transition animation on every replaced cell. It finds wild icons in the current spin
 * response and keeps those on the configured wild reels, grouped by reel. For each reel it asks
 * the data provider for the multiplier and maps that value to an icon id. The returned task
 * completes when all the animations it started have finished.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.WildMultiplier
{
    public class Slot278FreeSpinsWildIconSubstituteController
    {
        private readonly ISlot278WildMultiplierDataProvider _dataProvider;
        /// <summary>
        /// Reel ids whose wild icons take part; wilds on any other reel are left untouched.
        /// </summary>
        private readonly IList<int> _wildReels;
        /// <summary>
        /// Keys are multiplier values as the data provider returns them, and values are icon ids; a
        /// multiplier with no key makes the indexer below throw KeyNotFoundException.
        /// </summary>
        private readonly IDictionary<int, int> _progressToIconSubstituteMapping;
        private readonly IList<int> _wildIcons;
        private readonly IReelEngine _reelEngine;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot278FreeSpinsWildIconSubstituteController(ISlot278WildMultiplierDataProvider dataProvider,
            IList<int> wildReels,
            IDictionary<int, int> progressToIconSubstituteMapping, 
            IList<int> wildIcons,
            IReelEngine reelEngine, 
            IResponseProvider<SpinResponse> responseProvider)
        {
            _dataProvider = dataProvider;
            _wildReels = wildReels;
            _progressToIconSubstituteMapping = progressToIconSubstituteMapping;
            _wildIcons = wildIcons;
            _reelEngine = reelEngine;
            _responseProvider = responseProvider;
        }

        public Task SubstituteIconsAsync(CancellationToken token)
        {
            var tasks = new List<Task>();

            // Grouping by reel means each reel's multiplier and target icon are looked up once,
            // however many wilds that reel holds.
            var reels = _responseProvider.Current.FindIcons(_wildIcons)
                .Where(i => _wildReels.Contains(i.Reel))
                .GroupBy(i => i.Reel);

            foreach (var reel in reels)
            {
                var multiplier = _dataProvider.GetMultiplier(reel.Key);
                var iconId = _progressToIconSubstituteMapping[multiplier];
                foreach (var iconIndex in reel)
                {
                    // Cells that already show the target icon are skipped. For example, with
                    // mapping {2: 40} and a reel multiplier of 2, a wild whose drawable index is
                    // already 40 starts no animation. Running this again with unchanged
                    // multipliers therefore starts nothing.
                    if (iconIndex.DrawableIndex != iconId)
                    {
                        // The icon id is set first, and the transition then starts on the cell
                        // position taken from the response.
                        _reelEngine.SetIconId(new IconIndex(iconIndex.Reel, iconIndex.Line, iconId, true));
                        tasks.Add(_reelEngine.StartAnimationAsync(iconIndex, "transition"));
                    }
                }
            }

            // With no wild icons on the wild reels the list stays empty, and Task.WhenAll returns
            // an already completed task.
            return Task.WhenAll(tasks);
        }
    }
}
