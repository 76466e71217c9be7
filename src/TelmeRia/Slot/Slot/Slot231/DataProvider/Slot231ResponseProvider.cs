/*
 * Turns the current or previous raw spin response into a Slot231Response each time Current or
 * Previous is read. Nothing is cached, so every read builds a new object, and a null response
 * gives null. The conversion scans the view reels for two icon ids. It also reads the average bet,
 * the multiplier and the tickets progressive from the response.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot231.DataProvider
{
    public class Slot231ResponseProvider : SlotComponent, ISlot231ResponseProvider
    {
        private const int TicketsProgressiveId = 0;

        public Slot231Response Current => ConvertToResponse(CurrentResponse);
        public Slot231Response Previous => ConvertToResponse(PreviousResponse);

        private Slot231Response ConvertToResponse(SpinResponse response)
        {
            if (response == null) return null;
            return new Slot231Response(
                ConvertViewReels(response.ViewReels),
                ConvertAverageBet(response),
                GetRandomWildsIndexes(response.ViewReels),
                GetRandomWildReelIndexes(response.ViewReels),
                GetMultiplier(response),
                response.freeSpinModeId,
                GetTicketsProgress(response),
                response.ReSpinCount);
        }

        private int GetMultiplier(SpinResponse response)
        {
            // Single throws unless exactly one multiplier entry is marked Won. Without the
            // WIN_MULTIPLIER feature the result is 0.
            return response.IsFeatureExists("WIN_MULTIPLIER")
                ? response.GetMultiplierFeature().Single(x => x.Won).MultiplierValue
                : 0;
        }

        private IReadOnlyList<int> GetRandomWildReelIndexes(List<List<int>> viewReels)
        {
            // A reel is listed only when every icon on it is id 11; for example,
            // [[11,11,11],[11,3,11]] gives [0]. An empty reel also counts, because All is true on
            // an empty list.
            return viewReels
                .Select((icons, reel) => new { reel, allWilds = icons.All(iconId => iconId == 11) })
                .Where(x => x.allWilds)
                .Select(x => x.reel)
                .ToList();
        }

        private IReadOnlyList<ViewReelIndex> GetRandomWildsIndexes(List<List<int>> viewReels)
        {
            // Reel and row are the outer and inner list positions; for example, [[12,1],[1,12]]
            // gives (0,0) and (1,1).
            return viewReels
                .SelectMany((icons, reel) => icons.Select((iconId, line) => new {iconId, reel, line}))
                .Where(x => x.iconId == 12)
                .Select(x => new ViewReelIndex(x.reel, x.line))
                .ToList();
        }

        private double ConvertAverageBet(SpinResponse response)
        {
            var averageBet = response.GetFeatureValues<AverageBetItem>("AVERAGE_BET");
            // A missing or empty AVERAGE_BET feature yields 0. If there are several entries, only
            // the first is used.
            return averageBet == null || !averageBet.Any()
                ? 0
                : averageBet.First().AverageBet;
        }

        private List<List<int>> ConvertViewReels(List<List<int>> viewReels)
        {
            // Copies only the outer list; the inner reel lists are still shared with the response.
            return new List<List<int>>(viewReels);
        }

        private ProgressiveState GetTicketsProgress(SpinResponse response)
        {
            // Falls back to zero progress out of 250 when progressive states are absent or none
            // has id 0.
            return response.ProgressiveStates
                   ?.FirstOrDefault(x => x.id == TicketsProgressiveId) ??
                   new ProgressiveState
                   {
                       currentProgress = 0,
                       progressiveSize = 250
                   };
        }

        public Slot231ResponseProvider()
        {
        }
    }
}
