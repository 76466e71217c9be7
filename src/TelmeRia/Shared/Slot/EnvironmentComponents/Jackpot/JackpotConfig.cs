using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot
{
    /// <summary>
    /// A jackpot machine's settings: how many jackpot icons win, at most how many jackpot icons each
    /// reel can land, the reel stop delay while a jackpot is anticipated, and the pause after the reels
    /// stop (milliseconds).
    /// </summary>
    public class JackpotConfig
    {
        public int JackpotMinimumIconsToWin { get; protected set; }

        public IList<int> MaxJackpotsOnReels { get; protected set; }

        public int JackpotAnticipationReelStopDelay { get; protected set; }

        public int SlotAfterStopDelay { get; protected set; }
    }
}
