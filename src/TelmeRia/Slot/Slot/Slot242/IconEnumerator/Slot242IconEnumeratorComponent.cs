using System;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon.Slot242;

namespace TelmeRia.Slot.Slot.Slot242.IconEnumerator
{
    internal class Slot242IconEnumeratorComponent : MultiEngineIconEnumeratorComponent
    {
        private readonly Slot242Config _slotConfig;

        public Slot242IconEnumeratorComponent(Slot242Config slotConfig)
        {
            _slotConfig = slotConfig;
        }

        /// <summary>
        /// The regular engine draws regular icons; the respin rows show empty cells (their pigs come from the
        /// server). The lambda's argument is ignored.
        /// </summary>
        protected override Func<int, int> GetIconsRandomFunc(int index)
        {
            return i => index == _slotConfig.Regular.RegularEngineIndex
                ? _slotConfig.Regular.GetRandomIcon()
                : _slotConfig.Respins.EmptyIconId;
        }
    }
}
