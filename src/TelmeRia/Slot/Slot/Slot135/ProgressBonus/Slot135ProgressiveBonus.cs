/*
 * Maps a server bonus id to one of two local progressive bonus ids before the base constructor
 * runs: 31 becomes 1, and any other id, such as 30, becomes 0.
 */
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot135.ProgressBonus
{
    public class Slot135ProgressiveBonus : ProgressiveBonus
    {
        private const int FirstBonusId = 0;
        private const int LastBonusId = 1;

        private const int LastBonusServerId = 31;

        public Slot135ProgressiveBonus(int machineId, int bonusId)
            : base(machineId, GetProgressiveBonusId(bonusId))
        {
        }

        private static int GetProgressiveBonusId(int id)
        {
            return id == LastBonusServerId ? LastBonusId : FirstBonusId;
        }        
    }
}
