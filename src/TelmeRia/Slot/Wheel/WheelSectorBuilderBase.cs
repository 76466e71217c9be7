/*
 * Base for sector builders. Subclasses collect one WheelSectorCreationInfo per sector in
 * SectorsInfo and turn them into wheel sectors in Build. Cell index and count are floats, so a
 * sector may cover a fractional number of cells.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Wheel.SectorContent;

namespace TelmeRia.Slot.Wheel
{
    public abstract class WheelSectorBuilderBase : IWheelSectorBuilder
    {
        protected class WheelSectorCreationInfo
        {
            public int SectorIndex { get; set; }
            public float CellIndex { get; set; }
            public float CellCount { get; set; }
            public IWheelSectorContent Content { get;set; }
        }

        protected readonly IList<WheelSectorCreationInfo> SectorsInfo = new List<WheelSectorCreationInfo>();

        public abstract IReadOnlyList<IWheelSector> Build();
    }
}
