/*
 * Static helpers for this slot's game code: they look up disabled win lines per zone, read a count
 * from a spin response, draw random icon ids from config ranges, classify pearl icons, price black
 * pearls through a parallel fake-icon array, collect matching icons from the view reels, and paint
 * view reels onto the respin engines. The one piece of shared state is a single Random instance
 * used by both icon draws.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Common.Denomination;
using TelmeRia.Slot.SlotCommon.Slot189;
using Monosyne;
using ReelsEngine.Components;
using ReelsEngine.Entities;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot189
{
    internal static class Slot189Helper
    {
        private static readonly Random _random = new Random();

        public static IReadOnlyList<int> GetDisabledLinesByZone(int zoneId)
        {
            return _disabledLinesByZone[zoneId];
        }

        public static int GetCurrentMoonCount(SpinResponse response)
        {
            // Reads the count straight from the response's count feature, with no fallback value.
            return response.GetCountFeature().count;
        }

        public static int GetRandomIcon(this Slot189RegularConfig config)
        {
            // Random.Next excludes its upper bound, so RegularIconsEndId itself is never drawn,
            // and equal start and end values always yield the start id.
            return _random.Next(config.RegularIconsStartId, config.RegularIconsEndId);
        }

        public static int GetRandomIcon(this Slot189RespinsConfig config)
        {
            // Draws from the dimmed range, which likewise excludes DimmedIconEndId.
            return _random.Next(config.DimmedIconStartId, config.DimmedIconEndId);
        }

        public static bool IsWhitePearlIcon(this Slot189RespinsConfig config, int id)
        {
            return config.WhitePearlStickyIconsIds.Contains(id);
        }

        public static bool IsBlackPearlIcon(this Slot189RespinsConfig config, int id)
        {
            return config.BlackPearlStickyIconsIds.Contains(id);
        }

        public static bool IsPearlIcon(this Slot189RespinsConfig config, int id)
        {
            return config.IsWhitePearlIcon(id) || config.IsBlackPearlIcon(id);
        }

        /// <summary>
        /// The two arrays are parallel: the black pearl at position i is priced as the fake icon at
        /// position i of BlackPearlFakePriceIconsIds.
        /// </summary>
        public static int GetBlackPearlProgressValue(this Slot189RespinsConfig config, List<PaytableItem> payTable, int id)
        {
            var i = Array.IndexOf(config.BlackPearlStickyIconsIds, id);
            // Ids that are not black pearls (IndexOf gives -1) are worth 0, and so are pearls past
            // the end of the fake array. Example: an id at position 1 with a fake array of length
            // 1 returns 0.
            if (i < 0 || i >= config.BlackPearlFakePriceIconsIds.Length)
            {
                return 0;
            }

            var fakeIconId = config.BlackPearlFakePriceIconsIds[i];
            return DenominationHelper.GetIconPrice(payTable, fakeIconId);
        }
        
        /// <summary>
        /// Scans reel by reel and, within a reel, from icon index 0 upward, so the results keep
        /// that order; an empty reel set gives an empty list.
        /// </summary>
        public static IReadOnlyList<IconIndex> GetIcons(SpinResponse spinResponse, Func<int, bool> comparer)
        {
            var result = new List<IconIndex>();
            var viewReels = spinResponse.ViewReels;
            for (var reelIndex = 0; reelIndex < viewReels.Count; reelIndex++)
            {
                for (var iconIndex = 0; iconIndex < viewReels[reelIndex].Count; iconIndex++)
                {
                    var id = viewReels[reelIndex][iconIndex];
                    if (comparer(id))
                    {
                        result.Add(new IconIndex(reelIndex, iconIndex, id, true));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Each reel's icons are written onto separate engines. The last icon of every reel goes to
        /// the last engine, the icon above it to the engine before that, and so on, always at stop
        /// position 0 of that engine's reel. Icons the comparer rejects are replaced by iconGetter
        /// output. Example: with 3 engines and a reel of 3 icons, icon 2 goes to engine 2 and icon
        /// 0 to engine 0.
        /// </summary>
        public static void CopyViewReelsToRespinGame(List<List<int>> viewReels, ReadOnlyCollection<ReelEngine> reelEngines, Func<int, bool> comparer, Func<int> iconGetter)
        {
            // The component index is read from the first engine and then used for every engine;
            // First throws on an empty collection.
            var drawableIndex = reelEngines.First().EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

            for (var reelIndex = 0; reelIndex < viewReels.Count; reelIndex++)
            {
                // This is reset for each reel, and a reel with more icons than there are engines
                // drives it below zero, which makes the indexer throw.
                var engineIndex = reelEngines.Count - 1;
                
                for (var iconIndex = viewReels[reelIndex].Count - 1; iconIndex >= 0; iconIndex--, engineIndex--)
                {
                    var id = viewReels[reelIndex][iconIndex];
                    if (!comparer(id))
                    {
                        id = iconGetter();
                    }
                    
                    var entity = reelEngines[engineIndex].GetStopedEntity(reelIndex, 0);
                    // The null-conditional skips any engine that has no stopped entity.
                    entity?.Set(drawableIndex, id);
                }
            }
        }

        private static readonly IReadOnlyDictionary<int, IReadOnlyList<int>> _disabledLinesByZone = new Dictionary<int, IReadOnlyList<int>>()
        {
            [0] = new List<int> { 0, 1, 2 },
            [1] = new List<int> { 0, 1, 2 },
            [2] = new List<int> { 0, 1 },
            [3] = new List<int> { 0 },
            [4] = new List<int>(),
        };
    }
}
