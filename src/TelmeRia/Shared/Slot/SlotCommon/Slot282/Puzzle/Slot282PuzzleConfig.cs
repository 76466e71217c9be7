namespace TelmeRia.Shared.Slot.SlotCommon.Slot282.Puzzle
{
    /// <summary>
    /// The puzzle progress of slot 282: the bonus it opens, the wait before a restored bonus
    /// starts, how long a piece flies and the scene node the watermark is offset by.
    /// </summary>
    public class Slot282PuzzleConfig
    {
        public int PuzzleBonusId { get; set; }

        public int BonusRestoreDelay { get; set; }

        public int FlyAnimationDuration { get; set; }

        public string WatermarkOffsetNodeName { get; set; }
    }
}
