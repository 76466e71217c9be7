/*
 * Starts listening on the feature-bet indicator button each time the game state machine begins
 * entering the idle state, unless autospins are running. Subscribe hooks the idle state's Entering
 * event after the base subscription, and Unsubscribe unhooks it before the base call.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot290.FeatureBet.Component
{
    public class Slot290IndicatorButtonListenComponent : SlotComponent
    {
        readonly ISlotStateProvider _slotStateProvider;
        readonly IGameStateMachine<SpinResponse> _stateMachine;
        readonly ISlot290FeatureBetIndicatorButtonListener _buttonListener;
        
        public Slot290IndicatorButtonListenComponent(ISlotStateProvider slotStateProvider, 
            IGameStateMachine<SpinResponse> stateMachine, ISlot290FeatureBetIndicatorButtonListener buttonListener)
        {
            _slotStateProvider = slotStateProvider;
            _stateMachine = stateMachine;
            _buttonListener = buttonListener;
        }
        
        public override void Subscribe()
        {
            base.Subscribe();
            _stateMachine.GetIdle().Entering += OnIdle;
        }
        
        public override void Unsubscribe()
        {
            _stateMachine.GetIdle().Entering -= OnIdle;
            base.Unsubscribe();
        }
        
        void OnIdle()
        {
            // During autospins nothing is started here; the component that handles the auto-spin
            // End message starts listening on the button at that point.
            if (!_slotStateProvider.IsAutospins)
            {
                _buttonListener.ListenButton();
            }
        }
    }
}
