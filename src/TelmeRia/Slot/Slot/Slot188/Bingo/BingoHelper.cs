/*
 * Maps diamond counts to jackpot ids using the Slot188Config thresholds, and posts jackpot change,
 * win and clear messages through the event aggregator. It also offers a delay that ends early,
 * without throwing, once the token given at construction is cancelled.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.SlotCommon.Slot171;
using TelmeRia.Slot.SlotCommon.Slot188;
using Monosyne;
using Slots.Common;
using Slots.Common.Infra.API;

namespace TelmeRia.Slot.Slot.Slot188.Bingo
{
    internal class BingoHelper
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly Slot188Config _config;

        private const int MinorJackpotId = 0;
        private const int MajorJackpotId = 1;
        private const int GrandJackpotId = 2;

        private readonly CancellationToken _token;
        public BingoHelper(IEventAggregator eventAggregator, Slot188Config config, CancellationToken token)
        {
            _eventAggregator = eventAggregator;
            _config = config;
            _token = token;
        }

        /// <summary>
        /// Assumes the thresholds rise from minor to grand. With thresholds 3, 4 and 5, two
        /// diamonds give -1, three give 0, four give 1, and five or more give 2.
        /// </summary>
        public int GetJackpotId(int diamonds)
        {
            if (diamonds < _config.DiamondsForMinorJackpot) return -1;
            if (diamonds < _config.DiamondsForMajorJackpot) return MinorJackpotId;
            return diamonds < _config.DiamondsForGrandJackpot
                   ? MajorJackpotId
                   : GrandJackpotId;
        }

        public void SetActiveJackpot(int diamondCount)
        {
            _eventAggregator.SendMessage(new Slot171Events.BonusJackpotChange(GetJackpotId(diamondCount)));
        }

        public void SetWonJackpot(int jackpotId)
        {
            _eventAggregator.SendMessage(new Slot171Events.BonusJackpotWin(jackpotId));
        }

        public void ClearJackpotStates()
        {
            _eventAggregator.SendMessage<Slot188Events.AfterJackpotWin>();
        }

        /// <summary>
        /// Cancellation is swallowed, so a cancelled wait returns normally and the caller goes
        /// straight on to its next step.
        /// </summary>
        public async Task Wait(int duration)
        {
            try
            {
                await GameTimer.Wait(duration, token: _token);
            }
            catch (OperationCanceledException)
            {
            }
        }
    }
}
