/*
 * Turns the server's per-reel wheel feature data into a flat list of (reel, depth, type) items.
 * For each reel, Update picks the single prize entry matching the requested mode, and in Regular
 * mode also the bet id. It then appends one item per message in that entry, in reel-then-depth
 * order. Missing or inconsistent data is logged and reported as InvalidOperationException for
 * callers to catch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common.API.Model.Machine;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot205.Bugs
{
    class WheelFeatureDataItem
    {
        public int Reel { get; }
        public int Depth { get; }
        public int Type { get; }

        public WheelFeatureDataItem(int reel, int depth, int type)
        {
            Reel = reel;
            Depth = depth;
            Type = type;
        }
    }

    class WheelFeatureDataProvider : IWheelFeatureDataProvider
    {
        private readonly int _reelCount;
        /// <summary>
        /// The same list instance is cleared and refilled on each Update, so anyone holding the
        /// reference sees the latest set.
        /// </summary>
        public IList<WheelFeatureDataItem> CurrentSet { get; } = new List<WheelFeatureDataItem>();

        public WheelFeatureDataProvider(int reelCount)
        {
            _reelCount = reelCount;
        }

        private IList<IList<WheelPrizes>> GetFeatures(SpinResponse response)
        {
            var features = response.GetMultiWheelFeature();
            if (features.IsNullOrEmpty())
            {
                throw new InvalidOperationException("The server doesn't provide feature data!");
            }

            return features;            
        }

        /// <summary>
        /// Only the first entry of the outer list is searched for a Regular set with this bet id.
        /// </summary>
        public bool CheckSetExist(SpinResponse response, int betId)
        {
            var features = GetFeatures(response);
            
            return features.First().Any(x => x.ReelWheelFeatureMode == WheelFeatureMode.Regular && x.BetId == betId);
        }

        public void Update(SpinResponse response, WheelFeatureMode mode, int betId)
        {
            // A null response leaves the previous set untouched.
            if (response == null)
            {                
                return;
            }
            
            // The set is cleared before the data is validated. A throw from GetFeatures leaves it
            // empty, and a throw from CheckDataExist leaves the items of the reels already
            // processed.
            CurrentSet.Clear();
            var features = GetFeatures(response);
            var condition = GetModeCondition(mode, betId);
            
            // Example: if reel 0's matching entry has messages with values 4 and 1, the items (0,
            // 0, 4) and (0, 1, 1) are added.
            for (var i = 0; i < _reelCount; i++)
            {
                CheckDataExist(features, i, condition, mode, betId);
                var reelData = features[i].Single(condition).WheelFeatureMessages;

                for (var j = 0; j < reelData.Count; j++)
                {
                    var type = reelData[j].Value;
                    var item = new WheelFeatureDataItem(i, j, type);
                    CurrentSet.Add(item);
                }
            }
        }

        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger(nameof(WheelFeatureDataProvider));
        
        private void CheckDataExist(IList<IList<WheelPrizes>> features, int reel, Func<WheelPrizes, bool> condition, WheelFeatureMode mode, int betId)
        {
            // Covers an absent or too short outer list and a reel with no matching entry.
            // SingleOrDefault itself throws InvalidOperationException when several entries match.
            if (features.IsNullOrEmpty() || 
                features.Count <= reel ||
                features[reel].SingleOrDefault(condition) == null)
            {
                var message = $"reel-{reel}, mode-{mode.ToString()}, bet id-{betId}";   
                Log.Error("The server provide incorrect feature data: " + message);
                throw new InvalidOperationException("Incorrect data!");
            }
        }

        private Func<WheelPrizes, bool> GetModeCondition(WheelFeatureMode mode, int betId)
        {
            // Only Regular sets are told apart by bet id. Other modes match on mode alone, so any
            // bet id passed with them is ignored.
            return mode == WheelFeatureMode.Regular 
                ? (x => x.ReelWheelFeatureMode == mode && x.BetId == betId)
                : x => x.ReelWheelFeatureMode == mode;
        }
    }
}
