/*
 * Turns the denomination paytable sent with a spin into progressive jackpot states for the inner
 * jackpot display. GetProgressiveStates finds the paytable feature and passes it to
 * GetJackppotStates, which keeps only jackpot icons and converts each first prize to a per-line
 * value.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.InnerJackpot;
using Monosyne.Ext;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot178.Jackpot
{
    internal class Slot178JackpotComponent : InnerJackpotComponent
    {
        /// <summary>
        /// Jackpot names are built from each value in JackpotRange; for example, a value 3 gives
        /// "jackpot_3".
        /// </summary>
        public Slot178JackpotComponent()
            : base(5,
                Slot178Constants.JackpotRange.Select(i => $"jackpot_{i}").ToList())
        {
        }

        protected override List<ProgressiveState> GetProgressiveStates(SpinResponse current)
        {
            // Returns null when no such feature exists, when Values is null or empty, or when its
            // first value is not a List<PaytableItem>.
            if (!(current.Features.FirstOrDefault(f => f.TriggerType == "DENOMINATION_PAYTABLE")?.Values?.FirstOrDefault() is
                List<PaytableItem> paytable))
            {
                return null;
            }

            return GetJackppotStates(current.LinesCount, paytable);
        }

        private static List<ProgressiveState> GetJackppotStates(int linesCount, IEnumerable<PaytableItem> items)
        {
            var result = new List<ProgressiveState>();
            // The highest icon id comes first and gets state id 0, the next gets id 1, and so on.
            var sortedJackpotItems = items
                .Where(i => Slot178Constants.JackpotIconIds.Contains(i.id))
                .OrderByDescending(i => i.id);
            
            var id = 0;
            
            foreach (var item in sortedJackpotItems)
            {
                result.Add(new ProgressiveState
                {
                    id = id++,
                    checkpoints = new List<ProgressiveCheckpoint>
                    {
                        new ProgressiveCheckpoint
                        {
                            // Example: a first prize of 5000 with 50 lines gives 100.
                            value = (item.prizes.First() / linesCount).ToCommaSeparatedString(),
                            winType = "COLLECT_TOTAL_BET_MULTIPLIER_PRIZE"
                        }
                    }
                });
            }
            
            return result;
        }
    }
}
