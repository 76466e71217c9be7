/*
 * Combines UI processors. Subscribe and Win are forwarded to each one, PlayerName comes from the
 * first processor that has a name, and PrizePool is the sum of theirs.
 */
using System.Collections.Generic;
using System.Linq;
using Slots.Common.Utils;

namespace TelmeRia.Shared.Slot.LeaderBoard.Processors.Ui
{
    public class LeaderBoardUiProcessorAggregator
    {
        private readonly IReadOnlyList<ILeaderBoardUiProcessor> _processors;

        /// <summary>
        /// Falls back to UnknownPlayerName when no processor has a name.
        /// </summary>
        public string PlayerName => _processors.FirstOrDefault(x => x.UserInfo.HasPlayerName)?.UserInfo.PlayerName ?? LeaderBoardUserInfo.UnknownPlayerName;
        /// <summary>
        /// For example, pools of 100 and 250 give 350.
        /// </summary>
        public long PrizePool => _processors.Sum(x => x.PrizeInfo.PrizePool);

        public LeaderBoardUiProcessorAggregator(IEnumerable<ILeaderBoardUiProcessor> processors)
        {
            _processors = processors.ToList();
        }

        public void Subscribe()
        {
            _processors.ForEach(x => x.Subscribe());
        }

        public void Win()
        {
            _processors.ForEach(x => x.Win());
        }
    }
}
