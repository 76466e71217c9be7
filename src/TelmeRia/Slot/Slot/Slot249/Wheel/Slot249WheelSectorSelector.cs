/*
 * Narrows the base sector selector to one wheel level. Prize sectors are the level's config
 * entries whose PrizeId matches, which may be none, one or several.
 */
using TelmeRia.Slot.Slot.Slot221.Wheel;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot249.Wheel
{
    public class Slot249WheelSectorSelector : SectorSelectorBase<Slot249WheelConfig>
    {
        private readonly int _level;

        public Slot249WheelSectorSelector(Slot249WheelConfig config, int level) : base(config)
        {
            _level = level;
        }

        protected override List<WheelCellSectorItemInfoBase> GetPrizeSectors(int prizeId)
        {
            return Config.SectorConfig[_level].Where(i => i.PrizeId == prizeId).ToList();
        }
    }
}
