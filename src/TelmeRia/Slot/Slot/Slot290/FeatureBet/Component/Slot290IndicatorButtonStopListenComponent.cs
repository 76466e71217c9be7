/*
 * Stops listening on the feature-bet indicator button as the game state machine begins entering
 * the make-request state, so the button is not listened to from the spin request onwards. The idle
 * and auto-spin End components start listening again later. Subscribe and Unsubscribe keep the
 * hook symmetric around the base calls.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot290.FeatureBet.Component
{
    public class Slot290IndicatorButtonStopListenComponent : SlotComponent
    {
        readonly IGameStateMachine<SpinResponse> _stateMachine;
        readonly ISlot290FeatureBetIndicatorButtonListener _buttonListenerListener;
        
        public Slot290IndicatorButtonStopListenComponent(IGameStateMachine<SpinResponse> stateMachine, 
            ISlot290FeatureBetIndicatorButtonListener buttonListenerListener)
        {
            _stateMachine = stateMachine;
            _buttonListenerListener = buttonListenerListener;
        }
        
        public override void Subscribe()
        {
            base.Subscribe();
            _stateMachine.GetMakeRequest().Entering += OnMakeRequest;
        }
        
        public override void Unsubscribe()
        {
            _stateMachine.GetMakeRequest().Entering -= OnMakeRequest;
            base.Unsubscribe();
        }

        void OnMakeRequest()
        {
            _buttonListenerListener.StopListenButton();
        }
    }
}
