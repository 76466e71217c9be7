using TelmeRia.Core.Conditions;
using TelmeRia.Slot.Components;
using Slots.Common;
using FreeSpins = TelmeRia.Core.EventArgs.FreeSpins;
using ReSpins = TelmeRia.Core.EventArgs.ReSpins;

namespace TelmeRia.Shared.Slot.AverageBet
{
    /// <summary>
    /// When a free spins or re-spins round is recovered after a reload, puts the average bet back
    /// (the round plays at the average of the bets that won it), if the condition holds then.
    /// </summary>
    public class AverageBetRecoveryComponent : SlotComponent,
        IListener<FreeSpins.Recovery>,
        IListener<ReSpins.Recovery>
    {
        private readonly IAverageBetController _averageBetController;
        private readonly IEventAggregator _eventAggregator;
        private readonly ICondition _condition;

        public AverageBetRecoveryComponent(IAverageBetController averageBetController, IEventAggregator eventAggregator, ICondition condition)
        {
            _averageBetController = averageBetController;
            _eventAggregator = eventAggregator;
            _condition = condition;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _eventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            _eventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        public void Handle(FreeSpins.Recovery message)
        {
            SetAverageBet();
        }

        public void Handle(ReSpins.Recovery message)
        {
            SetAverageBet();
        }

        private void SetAverageBet()
        {
            if (_condition.IsSatisfied())
            {
                _averageBetController.SetAverageBet();
            }
        }
    }
}
