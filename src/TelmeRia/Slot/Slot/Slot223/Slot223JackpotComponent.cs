/*
 * Drives the jackpot display from the right quest's tier progress. The tier is read from the last
 * response's progressive states and posted as a "tier_N" state machine event. This happens on
 * initialisation, after a bonus finishes, after a progressive bonus completes, and when a quest
 * changes outside a bonus. The jackpot bet comes from the average bet captured while progressive
 * states are parsed, and bet changes are ignored.
 */
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Slot.Slot211;
using TelmeRia.Slot.SlotCommon.Slot223;
using TelmeRia.Shared.Slot.Events;
using Monosyne.Ext;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot223
{
    internal class Slot223JackpotComponent : Slot211JackpotComponent,
        IListener<Slot223Events.QuestChanged>
    {
        private readonly Slot223Config _slotConfig;
        /// <summary>
        /// Starts at 1, so the bet equals the line count until a response has been parsed.
        /// </summary>
        private double _averageBet = 1;

        public Slot223JackpotComponent(Slot223Config slotConfig) : base(slotConfig.Slot.JackpotProgressiveIds, slotConfig)
        {
            _slotConfig = slotConfig;
        }

        public override void Initialize()
        {
            base.Initialize();
            UpdateJackpot();
        }

        protected override double GetBet()
        {
            // For example, an average bet of 2 with 25 lines gives 50.
            return _averageBet * MachineEnvironment.BetManager.LinesCount;
        }

        protected override void ParseProgressiveStates(SpinResponse spinResult, bool onStart = false)
        {
            base.ParseProgressiveStates(spinResult, onStart);
            _averageBet = spinResult.GetAverageBet();
        }

        public override void Handle(SlotEvents.BonusFinished e)
        {
            base.Handle(e);
            UpdateJackpot();
        }

        public override void Handle(SlotEvents.ProgressiveBonusCompleted message)
        {
            base.Handle(message);
            UpdateJackpot();
        }

        /// <summary>
        /// Left empty, so the base handling of bet changes does not run.
        /// </summary>
        public override void Handle(BetChanged message)
        {
        }

        public void Handle(Slot223Events.QuestChanged e)
        {
            if (LastResponse.IsBonus == false)
            {
                UpdateJackpot();
            }
        }

        private void UpdateJackpot()
        {
            // First throws if no state has the right quest's tier progress id. A currentProgress
            // of 2 posts "tier_2".
            var level = LastResponse.ProgressiveStates
                .First(x => x.id == _slotConfig.RightQuest.TierProgressId).currentProgress;
            JackpotHolder.PostStateMachineEvent("tier_" + level);
        }
    }
}
