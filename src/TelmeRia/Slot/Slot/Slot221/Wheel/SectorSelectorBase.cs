/*
 * Picks where the wheel stops for a prize and how far and how long the final spin runs. The
 * prize's config sectors are ordered by display index, and each contributes one random subsector.
 * A random one of these becomes the stop. From there the code steps backwards a random number of
 * times, adding up the angles between the sectors it passes. That total sets the duration and the
 * angle where stepping ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.Wheel;
using TelmeRia.Slot.Wheel;
using TelmeRia.Slot.Wheel.CustomConfig;
using Monosyne.Ext.Utils;

namespace TelmeRia.Slot.Slot.Slot221.Wheel
{
    public abstract class SectorSelectorBase<TConfig> : IWheelSectorSelector<Slot221WheelSectorSelectionResult> where TConfig : IWheelConfig
    {
        protected readonly TConfig Config;

        /// <summary>
        /// Gives the config entries for a prize. There must be at least one entry, and each needs
        /// at least one subsector, or the random picks below index an empty list.
        /// </summary>
        protected abstract List<WheelCellSectorItemInfoBase> GetPrizeSectors(int prizeId);

        protected SectorSelectorBase(TConfig config)
        {
            Config = config;
        }

        public virtual Slot221WheelSectorSelectionResult Select(IReadOnlyList<IWheelSector> sectorList, int prizeId)
        {
            var tuples =  GetPrizeSectors(prizeId)
                    .OrderBy(i => i.DisplayIndex)
                    .Select(i => i.SubSectors[RandomUtils.Next(0, i.SubSectors.Count)])
                    .ToList();
            
            var tupleIndex = RandomUtils.Next(0, tuples.Count());
            var prizeSectorTuple = tuples[tupleIndex];

            // The number of backward steps that set the spin length.
            int extraRound = RandomUtils.Next(1, 4);
            int offset = 0;
            float distance = 0;
            int tempTupleIndex = tupleIndex;
            // Steps backwards, wrapping from the first entry to the last. With 4 entries, start 1
            // and 2 steps, the path is 1 to 0, then 0 to 3.
            while(offset < extraRound)
            {
                int nextIndex = tempTupleIndex - 1;
                if (nextIndex < 0)
                {
                    nextIndex = tuples.Count - 1;
                }
                
                var curSector = GetSectorFromSubSector(tuples, sectorList, tempTupleIndex);
                var nextSector = GetSectorFromSubSector(tuples, sectorList, nextIndex);

                // Two consecutive entries on the same wheel sector add a full 360-degree turn, so
                // the distance never collapses to zero.
                if (curSector.Index == nextSector.Index)
                {
                    distance += 360;
                }
                
                distance += WheelUtils.GetDistance(curSector.Segment.MedianAngle, nextSector.Segment.MedianAngle);

                tempTupleIndex = nextIndex;
                ++offset;
            }

            // The angular speed comes from rotations per second scaled by the deceleration factor;
            // dividing the distance by it gives the duration in milliseconds.
            var perMillisecond =
                WheelUtils.ToAnglePerMillisecond(WheelUtils.ToRotationsPerMillisecond(Config.RotationsPerSecond *
                                                                                      Config.DecelerationFactor));
            
            var duration = Convert.ToInt32(distance / perMillisecond);

            var stopSector = sectorList.First(i => i.Index == prizeSectorTuple.SectorIndex);
            // The sector reached after the last backward step supplies the adjust angle handed to
            // the rotation adjust state.
            var adjustSector = GetSectorFromSubSector(tuples, sectorList, tempTupleIndex);

            return new Slot221WheelSectorSelectionResult
            {
                Duration = duration,
                AdjustDistanceAngle = adjustSector.Segment.MedianAngle,
                StopSector = stopSector
            };
        }
        
        /// <summary>
        /// Maps a picked subsector to its wheel sector by index; First throws if no sector has that
        /// index.
        /// </summary>
        private IWheelSector GetSectorFromSubSector(IList<WheelCellSectorItemInfo> subSectors,
            IReadOnlyList<IWheelSector> sectors, int index)
        {
            var subSectorIndex = subSectors[index].SectorIndex;
            return sectors.First(i => i.Index == subSectorIndex);
        }
    }
}
