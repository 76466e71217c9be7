namespace TelmeRia.Slot.SlotCommon.Slot223
{
    /// <summary>
    /// One quest side of slot 223: the progressive ids of the current quest and tier, and per
    /// quest (by index) its progress id, type and reels; the lamp progress id of each tier.
    /// </summary>
    public interface ISlot223QuestConfig
    {
        int QuestProgressId { get; }
        int[] QuestsProgressIds { get; }
        int[] LampProgressIds { get; }
        int TierProgressId { get; }
        QuestType[] QuestsTypes { get; }
        string[] QuestsReels { get; }
    }
}
