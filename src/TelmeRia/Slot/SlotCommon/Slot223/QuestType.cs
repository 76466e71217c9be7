namespace TelmeRia.Slot.SlotCommon.Slot223
{
    /// <summary>
    /// The two kinds of slot 223 quest: collect girls or collect wilds.
    /// </summary>
    public enum QuestType
    {
        Girl,
        Wild
    }
}
