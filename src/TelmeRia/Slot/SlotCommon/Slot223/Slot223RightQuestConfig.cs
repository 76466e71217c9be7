/*
 * Right-quest defaults keep the shared progress id 18 and the left quest's types and reel lists,
 * but use their own ids: quest progresses 6 to 11, lamps 15 to 17 and tier 20. None of these clash
 * with the left side's 0 to 5, 12 to 14 and 19.
 */
namespace TelmeRia.Slot.SlotCommon.Slot223
{
    public class Slot223RightQuestConfig : ISlot223QuestConfig
    {
        public int QuestProgressId { get; set; } = 18;

        public int[] QuestsProgressIds { get; set; } = { 6, 7, 8, 9, 10, 11 };

        public int[] LampProgressIds { get; set; } = { 15, 16, 17 };

        public int TierProgressId { get; set; } = 20;
        
        public QuestType[] QuestsTypes { get; set; } = { QuestType.Girl, QuestType.Wild, QuestType.Girl, QuestType.Wild, QuestType.Girl, QuestType.Wild };
        public string[] QuestsReels { get; set; } = { "1,2,3,4,5", "1,2,3,4,5", "2,3,4", "2,3,4", "3", "3" };
    }
}
