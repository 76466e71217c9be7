/*
 * Rewrites the current spin response when a bonus extra-win event arrives. Subscribe and
 * Unsubscribe add and remove the component on the event aggregator, so Handle runs only while it
 * is subscribed. The handler copies the event's win type onto the response. It then either sets
 * the scatter type to free spins, when the free-spins-start condition holds, or clears the scatter
 * flag.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot282.Puzzle
{
    public class Slot282BonusExtraWinEventListenerComponent : SlotComponent, IListener<SlotEvents.BonusExtraWin>
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ICondition _freeSpinsStartCondition;

        public Slot282BonusExtraWinEventListenerComponent(IEventAggregator eventAggregator, 
            IResponseProvider<SpinResponse> responseProvider,
            IConditionProvider conditionProvider)
        {
            _eventAggregator = eventAggregator;
            _responseProvider = responseProvider;
            // Wrapping the condition with the response provider lets Handle check it with no
            // arguments.
            _freeSpinsStartCondition = conditionProvider.GetCondition<IResponseCondition<SpinResponse>>("IsFreeSpinsStart")
                .WrapWithProvider(responseProvider);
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

        public void Handle(SlotEvents.BonusExtraWin message)
        {
            _responseProvider.Current.WinType = message.WinType;
            if (_freeSpinsStartCondition.IsSatisfied())
            {
                _responseProvider.Current.ScatterType = "FREE_SPINS";
                    return;
            }
            // Reached only when free spins are not starting; in that case the scatter type is left
            // as it was.
            _responseProvider.Current.IsScatter = false;
        }
    }
}
