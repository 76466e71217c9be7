/*
 * Default settings for the left quest: a shared quest progress id, six per-quest progress ids,
 * three lamp ids and a tier id, with a type and a reel list for each quest.
 */
namespace TelmeRia.Slot.SlotCommon.Slot223
{
    public class Slot223LeftQuestConfig : ISlot223QuestConfig
    {
        public int QuestProgressId { get; set; } = 18;

        public int[] QuestsProgressIds { get; set; } = { 0, 1, 2, 3, 4, 5 };

        public int[] LampProgressIds { get; set; } = { 12, 13, 14 };

        public int TierProgressId { get; set; } = 19;
        
        /// <summary>
        /// Six entries, one for each of the six QuestsProgressIds and six QuestsReels strings.
        /// Types alternate Girl and Wild, and the reel lists are comma-separated, for example
        /// "2,3,4".
        /// </summary>
        public QuestType[] QuestsTypes { get; set; } = { QuestType.Girl, QuestType.Wild, QuestType.Girl, QuestType.Wild, QuestType.Girl, QuestType.Wild };
        public string[] QuestsReels { get; set; } = { "1,2,3,4,5", "1,2,3,4,5", "2,3,4", "2,3,4", "3", "3" };
    }
}
