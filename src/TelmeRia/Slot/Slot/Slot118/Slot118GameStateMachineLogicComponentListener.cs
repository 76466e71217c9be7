/*
 * Blocks spin requests while a mini-slot zone is active or coming next. The flag is raised when
 * SwitchEngine is entered and when MakeRequest is exited, if either zone is above 0. It is cleared
 * when CompleteMiniSlots finishes its switch or SwitchEngine goes to Idle, but only if the next
 * zone is 0. DoSpin checks the flag before deferring to the base.
 */
using System;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Events;
using Monosyne.Fsm;
using Slots.Common;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot118
{
    internal class Slot118GameStateMachineLogicComponentListener : AutoSpinAnimationComponent
    {
        private readonly Slot118GameZoneManager _gameZoneManager;
        /// <summary>
        /// Raised only by DisableSpin and cleared only by EnableSpin.
        /// </summary>
        private bool _spinDisabled;
        private Slot118GameStateMachine<SpinResponse> _slot118StateMachine;

        public Slot118GameStateMachineLogicComponentListener(FooterComponent footerComponent, Slot118GameZoneManager gameZoneManager) : base(footerComponent)
        {
            _gameZoneManager = gameZoneManager;
        }

        public override void Subscribe()
        {
            base.Subscribe();

            // Subscribe requires GameStateMachine to be a Slot118GameStateMachine<SpinResponse>;
            // otherwise the as cast yields null and the next line throws.
            _slot118StateMachine = GameStateMachine as Slot118GameStateMachine<SpinResponse>;
            _slot118StateMachine.CompleteMiniSlotsToSwitchEngine.Finished += EnableSpin;
            _slot118StateMachine.SwitchEngineToIdle.Triggered += OnSwitchEngineToIdleTriggered;
            _slot118StateMachine.SwitchEngine.Entering += DisableSpin;
            _slot118StateMachine.MakeRequest.Exited+= DisableSpin;
        }

        public override void Unsubscribe()
        {
            // The null check lets Unsubscribe run even when Subscribe never set the machine.
            if (_slot118StateMachine != null)
            {
                _slot118StateMachine.CompleteMiniSlotsToSwitchEngine.Finished -= EnableSpin;
                _slot118StateMachine.SwitchEngineToIdle.Triggered -= OnSwitchEngineToIdleTriggered;
                _slot118StateMachine.SwitchEngine.Entering -= DisableSpin;
                _slot118StateMachine.MakeRequest.Exited-= DisableSpin;
            }

            base.Unsubscribe();
        }

        private void OnSwitchEngineToIdleTriggered(Event obj)
        {
            EnableSpin();
        }

        /// <summary>
        /// While the flag is up, spin requests are dropped, not queued.
        /// </summary>
        protected override void DoSpin()
        {
            if (!_spinDisabled)
            {
                base.DoSpin();
            }
        }

        /// <summary>
        /// For example, active zone 2 with next zone 0 clears the flag; next zone -1 (no response)
        /// leaves it as it was.
        /// </summary>
        private void EnableSpin()
        {
            if (_gameZoneManager.NextGameZone == 0)
            {
                _spinDisabled = false;
            }
        }
        
        /// <summary>
        /// Active 0 with next 3 raises the flag, while active 0 with next 0 leaves it unchanged.
        /// </summary>
        private void DisableSpin()
        {
            if (_gameZoneManager.ActiveGameZone > 0
                || _gameZoneManager.NextGameZone > 0)
            {
                _spinDisabled = true;
            }
        }
    }
}
