using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Wheel;
using TelmeRia.Slot.Wheel.SectorContent;

namespace TelmeRia.Shared.Slot.Wheel.Sector
{
    /// <summary>
    /// A stop sector that can be chosen after the spin has started (e.g. when the server answers during the
    /// idle rotation): it stands for the wheel's sector with the index given to SetSector, the first one
    /// until then. The wheel states read it when they are prepared, so it must be set before the stopping
    /// states begin.
    /// </summary>
    public class DynamicWheelSector : IWheelSector
    {
        private readonly IReadOnlyList<IWheelSector> _sectors;
        private IWheelSector _current;

        public DynamicWheelSector(IReadOnlyList<IWheelSector> sectors)
        {
            _sectors = sectors;
            _current = sectors.First();
        }

        public int Index => _current.Index;

        public IWheelSectorContent Content => _current.Content;

        public IWheelSegment Segment => _current.Segment;

        public void SetSector(int index)
        {
            _current = _sectors.First(s => s.Index == index);
        }
    }
}
