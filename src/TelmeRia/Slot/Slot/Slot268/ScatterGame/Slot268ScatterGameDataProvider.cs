/*
 * Builds a scatter item from free-spin config. The id selects an entry in the config's id-keyed
 * table, and that entry's free-spin amount becomes the item's count.
 */
using TelmeRia.Shared.Slot.SlotCommon.Slot268;

namespace TelmeRia.Slot.Slot.Slot268.ScatterGame
{
   public class Slot268ScatterGameDataProvider
    {
        private readonly ISlot268FreeSpinConfig _freeSpinConfig;

        public Slot268ScatterGameDataProvider(ISlot268FreeSpinConfig freeSpinConfig)
        {
            _freeSpinConfig = freeSpinConfig;
        }

        /// <summary>
        /// Each call builds a fresh item.
        /// </summary>
        public Slot268ScatterItem GetScatterItemById(int id)
        {
            return new Slot268ScatterItem(
                id,
                _freeSpinConfig.ScatterGameFakeReelItemById[id].FreeSpinAmount
            );
        }
    }
}
