namespace TelmeRia.Slot.SlotCommon.Slot153
{
    /// <summary>
    /// Messages of slot 153's wheel bonus.
    /// </summary>
    public static class Slot153Events
    {
        public class BonusStart
        {
        }

        /// <summary>
        /// The bonus game has shown its last round.
        /// </summary>
        public class BonusFinish
        {
        }

        /// <summary>
        /// The bonus game is closed.
        /// </summary>
        public class BonusEnd
        {
        }

        /// <summary>
        /// The second wheel stopped on a jackpot: "minor", "major" or "grand".
        /// </summary>
        public class BonusJackpotWin
        {
            public string JackpotName { get; }

            public BonusJackpotWin(string jackpotName)
            {
                JackpotName = jackpotName;
            }
        }
    }
}
