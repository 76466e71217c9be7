using System;
using Slots.Common.Infinity;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI
{
    /// <summary>
    /// What a board panel screen shows when it opens: the board and its round, whether it is the last board,
    /// the challenge's end time (UTC) and the player's skip cards.
    /// </summary>
    public class InfinityChallengeBoardPanelScreenParams
    {
        public InfinityChallengeBoardType BoardType { get; set; }

        public int Round { get; set; }

        public bool IsLastBoard { get; set; }

        public DateTime RemainingTime { get; set; }

        public SkipCardsInfo SkipCardsInfo { get; set; }
    }
}
