namespace TelmeRia.Slot.SlotCommon.Slot171
{
    /// <summary>
    /// Messages of slot 171's jackpot wheels.
    /// </summary>
    public static class Slot171Events
    {
        /// <summary>
        /// The jackpot the bonus plays for is now JackpotId.
        /// </summary>
        public class BonusJackpotChange
        {
            public int JackpotId { get; }

            public BonusJackpotChange(int jackpotId)
            {
                JackpotId = jackpotId;
            }
        }

        /// <summary>
        /// The bonus won jackpot JackpotId.
        /// </summary>
        public class BonusJackpotWin
        {
            public int JackpotId { get; }

            public BonusJackpotWin(int jackpotId)
            {
                JackpotId = jackpotId;
            }
        }
    }
}
