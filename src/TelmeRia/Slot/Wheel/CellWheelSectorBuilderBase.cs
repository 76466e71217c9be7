/*
 * Builds wheel sectors whose sizes are given in cells. AddSector records each sector in order,
 * together with the running cell position where it starts. Build then divides 360 degrees over the
 * total cell count, and the subclass turns each start and size into an angle segment. Sectors are
 * numbered from 0 in the order they are added.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Wheel.SectorContent;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Wheel
{
    public abstract class CellWheelSectorBuilderBase : WheelSectorBuilderBase
    {
        /// <summary>
        /// Start cell of the next sector to be added. It is a float because sector sizes may be
        /// fractional.
        /// </summary>
        protected float CellCounter;
        protected int SectorCounter;

        protected abstract IWheelSegment CreateSegment(float degreePerCell, float startIndex, float cellCount);

        protected CellWheelSectorBuilderBase()
        {
            CellCounter = 0.0f;
            SectorCounter = 0;
        }

        public void AddSector(float cellCount, IWheelSectorContent content)
        {
            var sectorInfo = new WheelSectorCreationInfo();

            sectorInfo.SectorIndex = SectorCounter;
            sectorInfo.CellIndex = CellCounter;
            sectorInfo.CellCount = cellCount;
            sectorInfo.Content = content;
            SectorsInfo.Add(sectorInfo);

            CellCounter += cellCount;
            SectorCounter++;
        }

        /// <summary>
        /// Example: sectors of 1, 2 and 1 cells sum to 4, giving 90 degrees per cell. Sectors are
        /// built in the order they were added.
        /// </summary>
        public override IReadOnlyList<IWheelSector> Build()
        {
            var cellCountSum = SectorsInfo.Select(i => i.CellCount).Sum();

            var degreePerCell = 360f / cellCountSum;

            return SectorsInfo.Select(i => CreateSector(degreePerCell, i)).ToList();
        }

        /// <summary>
        /// The index recorded by AddSector is kept, so each sector's Index matches its insertion
        /// order.
        /// </summary>
        protected IWheelSector CreateSector(float degreePerCell, WheelSectorCreationInfo info)
        {
            var segment = CreateSegment(degreePerCell, info.CellIndex, info.CellCount);

            return new WheelSector(info.SectorIndex, info.Content, segment);
        }
    }
}
