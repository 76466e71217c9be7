/*
 * Builds the sector data for one wheel. The constructor finds the wheel message whose id equals
 * wheelId, then looks up each of its prize ids among the bonus prize messages. For each prize it
 * asks the provider for a type, value, display string and state. Sector indexes run from 0 to
 * count minus 1, and that count is written back into the passed WheelInfo.
 */
using Monosyne.Components;
using Slots.Common.API.Model.Machine;
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Minigame.MiniGame196.StateProovider;

namespace TelmeRia.Minigame.MiniGame196.Data
{
    public class WheelData : IWheelData
    {
        public int WheelId { get; }

        /// <summary>
        /// The four sector lists are parallel: entry i of each describes the same sector, in the
        /// order of the wheel message's prize ids.
        /// </summary>
        public List<BonusPrizeType> WheelSectorTypes { get; } = new List<BonusPrizeType>();
        public List<double> WheelSectorValues { get; } = new List<double>();
        public List<string> WheelSectorStrings { get; } = new List<string>();
        public List<string> WheelSectorStates { get; } = new List<string>();

        public WheelInfo WheelInfo { get; }
        public List<int> WheelSectorIndexes { get; }
        public string MappedBonusScenePath { get; }
        public GameComponent WheelScene { get; set; }

        public WheelData(int wheelId, string roundPath, WheelInfo wheelInfo, IPrizeStateProvider<IBonusPrizeMessage> provider, IList<MiniGame196BonusPrizeMessage> bonusPrizeMessages, List<MiniGame196WheelMessage> wheelMessages)
        {
            WheelId = wheelId;
            WheelInfo = wheelInfo;

            // First throws if no wheel message has this id, or if a prize id has no matching prize
            // message; a repeated prize id yields a repeated sector.
            foreach (var prizeId in wheelMessages.First(x => x.id == wheelId).wheelPrizesIds)
            {
                var bonus = bonusPrizeMessages.First(x => x.id == prizeId);
                WheelSectorTypes.Add(provider.GetType(bonus));
                WheelSectorValues.Add(provider.GetValue(bonus));
                WheelSectorStrings.Add(provider.GetString(bonus));
                WheelSectorStates.Add(provider.GetState(bonus));
            }

            MappedBonusScenePath = roundPath;
            // For example, 8 prizes give indexes 0 to 7.
            WheelSectorIndexes = Enumerable.Range(0, WheelSectorValues.Count).ToList();
            // This mutates the WheelInfo object that was passed in, so the caller's instance sees
            // the count too.
            WheelInfo.SectorsCount = WheelSectorValues.Count;
        }
    }
}
