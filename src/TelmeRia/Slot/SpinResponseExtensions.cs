using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot
{
    /// <summary>
    /// Finds icons on the visible reels of a spin response, which are kept reel by reel
    /// ([reel][line]); the found icons come reel by reel, top line first. Reads the progressive
    /// states the server sent with the spin, each known by its id, and its dynamic icons (the
    /// values of its "DYNAMIC_ICON" features: an icon id at a line-major position), and its counts
    /// (the values of its "COUNT_FEATURE" features), and the icons it keeps sticky, its total bet
    /// and its active game zone; starts free spins in a response.
    /// </summary>
    public static class SpinResponseExtensions
    {
        public const string DynamicIconTriggerType = "DYNAMIC_ICON";
        public const string CountTriggerType = "COUNT_FEATURE";

        public static IList<CountItem> GetCountFeatures(this SpinResponse response)
        {
            return response.GetFeatureValues<CountItem>(CountTriggerType);
        }

        /// <summary>
        /// The first count, or null when the spin has none (callers ask IsFeatureExists first).
        /// </summary>
        public static CountItem GetCountFeature(this SpinResponse response)
        {
            return response.GetCountFeatures().FirstOrDefault();
        }

        public static IList<DynamicIcon> GetDynamicIcons(this SpinResponse response)
        {
            return response.GetFeatureValues<DynamicIcon>(DynamicIconTriggerType);
        }

        /// <summary>
        /// The first dynamic icon, or null when the spin has none.
        /// </summary>
        public static DynamicIcon GetDynamicIcon(this SpinResponse response)
        {
            return response.GetDynamicIcons().FirstOrDefault();
        }

        /// <summary>
        /// Each dynamic icon at its cell: with 5 reels, position 7 is reel 2, line 1; the index
        /// carries the dynamic icon's id.
        /// </summary>
        public static List<IconIndex> GetDynamicIconIndexes(this SpinResponse response)
        {
            return response.GetDynamicIcons()
                .Select(icon => ViewReelsExtensions.GetIndex(icon.position, response.ViewReels.Count, icon.id))
                .ToList();
        }

        /// <summary>
        /// The icons the server keeps sticky (its StickyIndexes, line-major over the reels: with 5 reels,
        /// position 7 is reel 2, line 1), each with the icon the response shows there; none when it names none.
        /// </summary>
        public static List<IconIndex> FromStickyIndexes(this SpinResponse response, int reelCount)
        {
            return (response.StickyIndexes ?? new List<int>())
                .Select(position => response.ViewReels.GetIndex(reelCount, position))
                .ToList();
        }

        public static List<IconIndex> FromStickyIndexes(this SpinResponse response)
        {
            return response.FromStickyIndexes(response.ViewReels.Count);
        }

        /// <summary>
        /// Makes the response begin free spins: count spins of the given free-spin mode.
        /// </summary>
        public static void BeginFreeSpins(this SpinResponse response, int freeSpinModeId, int count)
        {
            response.freeSpinModeId = freeSpinModeId;
            response.CurrentFreeSpins = count;
            response.TotalFreeSpins = count;
            response.FreeSpins.Count = count;
            response.FreeSpins.IsBegin = true;
        }

        /// <summary>
        /// The bet of a line times the lines played: a bet of 2 on 25 lines is 50.
        /// </summary>
        public static double GetTotalBet(this SpinResponse response)
        {
            return (double) response.Bet.Value * response.LinesCount;
        }

        /// <summary>
        /// The bet id of the highest denomination (the last of its denomination feature), or 0 when the spin has none.
        /// </summary>
        public static int GetLastDenomination(this SpinResponse response)
        {
            return response.GetDenominationFeature().LastOrDefault();
        }

        /// <summary>
        /// The icon id at a line-major position: with 5 reels, position 7 is reel 2, line 1.
        /// </summary>
        public static int GetIconByPosition(this SpinResponse response, int position)
        {
            return response.ViewReels.GetIndex(position).DrawableIndex;
        }

        /// <summary>
        /// The zone the spin plays in (only the first active zone counts), or the given zone when
        /// the response names none.
        /// </summary>
        public static int GetActiveGameZone(this SpinResponse response, int defaultZone = 0)
        {
            return response.ActiveGameZones != null && response.ActiveGameZones.Count > 0
                ? response.ActiveGameZones[0]
                : defaultZone;
        }

        public static List<ProgressiveState> GetProgressiveStates(this SpinResponse response)
        {
            return response.ProgressiveStates;
        }

        /// <summary>
        /// Throws when the response has no state of that id; TryGetProgressiveState is for a state
        /// that may be missing.
        /// </summary>
        public static ProgressiveState GetProgressiveState(this SpinResponse response, int id)
        {
            return response.GetProgressiveStates().First(state => state.id == id);
        }

        /// <summary>
        /// The first progressive state, for a machine that keeps one.
        /// </summary>
        public static ProgressiveState GetProgressiveState(this SpinResponse response)
        {
            return response.GetProgressiveStates().First();
        }

        public static bool TryGetProgressiveState(this SpinResponse response, int id, out ProgressiveState state)
        {
            state = response.GetProgressiveStates()?.FirstOrDefault(s => s.id == id);
            return state != null;
        }

        public static int GetProgressValue(this SpinResponse response, int id)
        {
            return response.GetProgressiveState(id).currentProgress;
        }

        /// <summary>
        /// The progress of the state of that id, or the default value when the response has none.
        /// </summary>
        public static int TryGetProgressValue(this SpinResponse response, int id, int defaultValue = 0)
        {
            return response.TryGetProgressiveState(id, out var state) ? state.currentProgress : defaultValue;
        }

        public static List<IconIndex> FindIcons(this SpinResponse response, System.Func<int, bool> predicate)
        {
            var result = new List<IconIndex>();

            var reels = response.ViewReels;
            for (var reel = 0; reel < reels.Count; reel++)
            {
                for (var line = 0; line < reels[reel].Count; line++)
                {
                    var currentId = reels[reel][line];
                    if (predicate(currentId))
                    {
                        result.Add(new IconIndex(reel, line, currentId, true));
                    }
                }
            }

            return result;
        }

        public static List<IconIndex> FindIcons(this SpinResponse response, IList<int> icons)
        {
            return response.FindIcons(icons.Contains);
        }

        public static List<IconIndex> FindIcons(this SpinResponse response, int icon)
        {
            return response.FindIcons(x => x == icon);
        }

        public static List<IconIndex> FindIcons(this SpinResponse response, params int[] icons)
        {
            return response.FindIcons((IList<int>)icons);
        }
    }
}
