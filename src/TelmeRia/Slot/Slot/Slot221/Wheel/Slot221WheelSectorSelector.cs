/*
 * Concrete selector whose prize sectors are the Slot221WheelConfig entries with a matching prize
 * id; the base class orders them and runs the selection.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Wheel.CustomConfig;

namespace TelmeRia.Slot.Slot.Slot221.Wheel
{
    public class Slot221WheelSectorSelector : SectorSelectorBase<Slot221WheelConfig>
    {
        private readonly Slot221WheelConfig _config;

        public Slot221WheelSectorSelector(Slot221WheelConfig config) : base(config)
        {
            _config = config;
        }

        protected override List<WheelCellSectorItemInfoBase> GetPrizeSectors(int prizeId)
        {
            return _config.SectorConfig.Where(i => i.PrizeId == prizeId).ToList();
        }
    }
}
