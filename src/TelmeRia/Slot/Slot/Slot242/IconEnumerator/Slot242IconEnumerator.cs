using TelmeRia.Slot.SlotCommon.Slot242;
using Monosyne.Ext.Utils;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot242.IconEnumerator
{
    /// <summary>
    /// The reels' fake icons never show: as in slot 237, a fake wild becomes a randomly chosen chest wild, and a fake
    /// bank pig becomes a randomly chosen bank pig.
    /// </summary>
    public class Slot242IconEnumerator : DefaultIconEnumerator
    {
        private readonly Slot242Config _slotConfig;

        public Slot242IconEnumerator(Slot242Config slotConfig)
            : base(slotConfig.Regular.ReelCount, slotConfig.Regular.LineCount)
        {
            _slotConfig = slotConfig;
        }

        public override int GetNext(int reelIndex, uint enumerationIndex)
        {
            var next = base.GetNext(reelIndex, enumerationIndex);

            if (next == _slotConfig.Regular.FakeWildIconId)
            {
                return _slotConfig.Chest.ChestWildIds[RandomUtils.Next(_slotConfig.Chest.ChestWildIds.Count)];
            }

            if (next == _slotConfig.Regular.FakeBankPigIconId)
            {
                return _slotConfig.Regular.BankPigIcons.GetRandomItem();
            }

            return next;
        }
    }
}
