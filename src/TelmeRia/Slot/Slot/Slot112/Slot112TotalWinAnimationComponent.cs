/*
 * Keeps the Slot112 total-win animation's free spin count in step with the silent respin flow. The
 * state machine is fetched through the base class's hook and cached in a field. Subscribe then
 * hooks the SilentRespinToStop transition, and when that transition fires the count is copied from
 * the current spin result.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using Slots.Common;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Events;

namespace TelmeRia.Slot.Slot.Slot112
{
    /// <summary>
    /// Shows the free spin count from the last silent respin response when the respins end.
    /// </summary>
    internal class Slot112TotalWinAnimationComponent : TotalWinAnimationComponent
    {
        private Slot112GameStateMachine<SpinResponse> _stateMachine;

        public Slot112TotalWinAnimationComponent(FooterComponent footerComponent) : base(footerComponent)
        {
        }

        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            // Caches the machine as well as returning it, because Subscribe uses the cached field
            // without a null check, so this must run first.
            return _stateMachine = MachineEnvironment.GetGameStateMachine<Slot112GameStateMachine<SpinResponse>>();
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _stateMachine.SilentRespinToStop.Triggered += OnSilentRespinToStopTriggered;
        }

        public override void Unsubscribe()
        {
            // Guards the case where the machine was never fetched, so Unsubscribe still reaches
            // the base cleanup.
            if (_stateMachine != null)
            {
                _stateMachine.SilentRespinToStop.Triggered -= OnSilentRespinToStopTriggered;
            }

            base.Unsubscribe();
        }

        private void OnSilentRespinToStopTriggered(Event obj)
        {
            // SpinResult may not be set yet when the transition fires.
            if (SpinResult != null)
            {
                // Without a result the previously shown count is left unchanged.
                FreeSpinsAmount = (long)SpinResult.freeSpinsAmount;
            }
        }
    }
}
