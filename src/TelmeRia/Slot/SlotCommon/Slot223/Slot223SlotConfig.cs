/*
 * Slot defaults: jackpot progressive ids 21 to 23, clear of the quest ids, and two background
 * state arrays that stay null unless set.
 */
namespace TelmeRia.Slot.SlotCommon.Slot223
{
    public class Slot223SlotConfig
    {
        public int[] JackpotProgressiveIds { get; set; } = {21, 22, 23};
    
        public string[] RegularGameQuestBgStates { get; set; }
    
        public string[] SuperFreeSpinsQuestBgStates { get; set; }
    }
}
