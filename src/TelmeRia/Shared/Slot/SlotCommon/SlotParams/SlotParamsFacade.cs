using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Shared.Slot.SlotCommon.SlotParams
{
    /// <summary>
    /// The machine's wild, bonus and scatter icons as the slot params describe them, by id.
    /// </summary>
    public class SlotParamsFacade
    {
        private readonly IGraphicsSlotParams _slotParams;

        public SlotParamsFacade(IGraphicsSlotParams slotParams)
        {
            _slotParams = slotParams;
        }

        public IEnumerable<int> WildIconIds => _slotParams.WildIcons.Select(i => i.IconIndex);

        public IEnumerable<int> BonusIconIds => _slotParams.BonusIcons.Select(i => i.IconIndex);

        public IEnumerable<int> ScatterIconIds => _slotParams.ScatterIcons.Select(i => i.IconIndex);
    }
}
