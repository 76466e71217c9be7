namespace TelmeRia.Slot.SlotCommon.Slot150.Events
{
    /// <summary>
    /// Sent by the game 150 bonus when it starts; the slot hides its reels and jackpot button until
    /// the bonus is finished or canceled. The type alone carries the signal.
    /// </summary>
    public class BonusStartedEvent
    {
    }
}
