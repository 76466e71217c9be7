/*
 * Footer that recomputes the average-bet total. It always does so after recovery, and after a bet
 * or lines change only while in free spins, using the free-spins condition registered by name.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Footer;

namespace TelmeRia.Slot.Slot.Slot270
{
    internal class Slot270FooterComponent : FooterWithGameStateMachine<FooterWithTotalWinWithoutLines>
    {
        private readonly IAverageBetCorrector _averageBetCorrector;
        private readonly IConditionProvider _conditionProvider;
        
        private bool IsInFreeSpins => _conditionProvider.GetCondition<ICondition>("IsFreeSpins").IsSatisfied();

        public Slot270FooterComponent(
            IAverageBetCorrector averageBetCorrector, 
            IConditionProvider conditionProvider)
        {
            _averageBetCorrector = averageBetCorrector;
            _conditionProvider = conditionProvider;
        }

        public override void Handle(Recovery message)
        {
            base.Handle(message);
            // The average bet runs after the base handler on every recovery. For a mode id in
            // neither mode list, the corrector leaves the footer unchanged.
            _averageBetCorrector.SetAverageBetFromCurrentModeId();
        }
        
        public override void Handle(BetAndLinesChanged message)
        {
            base.Handle(message);
            
            // Outside free spins the base handler's result stands as is.
            if (IsInFreeSpins)
            {
                _averageBetCorrector.SetAverageBetFromCurrentModeId();
            }
        }
    }
}
