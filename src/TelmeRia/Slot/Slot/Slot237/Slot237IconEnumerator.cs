/*
 * Produces reel icons as the default enumerator does, but swaps every fake wild id for a randomly
 * chosen chest wild id.
 */
using TelmeRia.Slot.SlotCommon.Slot237;
using Monosyne.Ext.Utils;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot237
{
    internal class Slot237IconEnumerator : DefaultIconEnumerator
    {
        private readonly Slot237Config _slotConfig;

        public Slot237IconEnumerator(Slot237Config slotConfig)
            : base(slotConfig.Slot.ReelCount, slotConfig.Slot.LineCount)
        {
            _slotConfig = slotConfig;
        }

        public override int GetNext(int reelIndex, uint enumerationIndex)
        {
            var next = base.GetNext(reelIndex, enumerationIndex);

            // The index comes from RandomUtils.Next with the list's count, so repeated fake wilds
            // can turn into different chest wilds.
            if (next == _slotConfig.Slot.FakeWildId)
            {
                return _slotConfig.Chest.ChestWildIds[RandomUtils.Next(_slotConfig.Chest.ChestWildIds.Count)];
            }

            return next;
        }
    }
}
