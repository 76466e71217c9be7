/*
 * Starts and stops the free-spin background music around engine switches in this game's state
 * machine. Initialize subscribes to transitions and to the SwitchEngine state, and Unsubscribe
 * detaches the same handlers before calling the base. Music stops when free spins move to a switch
 * and restarts when completed mini slots move to one. Two flags carry work forward: one repeats
 * the stop when SwitchEngine exits, and the other defers a restart during auto spins to the next
 * count update.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Events.AutoSpinEvents;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Events;
using Monosyne.Fsm;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot118
{
    internal class Slot118FreeSpinsBgSoundComponent : AlternativeFreeSpinsBgSoundComponent, IListener<CountUpdate>
    {
        /// <summary>
        /// Set by a Start message or by free-spin recovery, and cleared after the next SwitchEngine
        /// exit has stopped the sound again.
        /// </summary>
        private bool _stopAfterSwitch;
        /// <summary>
        /// Set when SwitchEngine exits during auto spins; it is consumed by the next CountUpdate
        /// and dropped on End.
        /// </summary>
        private bool _shouldRestoreMusic;

        private Slot118GameStateMachine<SpinResponse> _stateMachine;

        protected override global::TelmeRia.Core.BaseGame.GameStateMachine.IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            return _stateMachine = MachineEnvironment.GetGameStateMachine<Slot118GameStateMachine<SpinResponse>>();
        }

        public override void Initialize()
        {
            base.Initialize();

            // Hooked to Finished rather than Triggered, so this handler runs once the recovery
            // transition has completed.
            _stateMachine.FreeSpinRecoveryToSwitchEngine.Finished += OnFreeSpinRecoveryToSwitchEngineTriggered;
            _stateMachine.FreeSpinToSwitchEngine.Triggered += OnFreeSpinToSwitchEngineTriggered;
            _stateMachine.CompleteMiniSlotsToSwitchEngine.Triggered += OnCompleteMiniSlotsToSwitchEngineTriggered;
            _stateMachine.SwitchEngine.Exited += OnSwitchEngineExited;
        }

        public override void Unsubscribe()
        {
            _stateMachine.FreeSpinRecoveryToSwitchEngine.Finished -= OnFreeSpinRecoveryToSwitchEngineTriggered;
            _stateMachine.FreeSpinToSwitchEngine.Triggered -= OnFreeSpinToSwitchEngineTriggered;
            _stateMachine.CompleteMiniSlotsToSwitchEngine.Triggered -= OnCompleteMiniSlotsToSwitchEngineTriggered;
            _stateMachine.SwitchEngine.Exited -= OnSwitchEngineExited;

            base.Unsubscribe();
        }

        private void OnCompleteMiniSlotsToSwitchEngineTriggered(Event obj)
        {
            StartFreeSpinsSound();
        }

        private void OnFreeSpinToSwitchEngineTriggered(Event obj)
        {
            StopFreeSpinsBgSound();
        }

        /// <summary>
        /// Stops the sound now and arms a second stop for when SwitchEngine exits.
        /// </summary>
        private void OnFreeSpinRecoveryToSwitchEngineTriggered()
        {
            StopFreeSpinsBgSound();
            _stopAfterSwitch = true;
        }

        private void OnSwitchEngineExited()
        {
            if (_stopAfterSwitch)
            {
                StopFreeSpinsBgSound();
                _stopAfterSwitch = false;
            }

            if (IsAutoSpins)
            {
                _shouldRestoreMusic = true;
            }
        }

        /// <summary>
        /// The flag is armed before the base handler runs, so the first SwitchEngine exit after a
        /// Start stops the background sound.
        /// </summary>
        public override void Handle(Start message)
        {
            _stopAfterSwitch = true;
            base.Handle(message);
        }

        /// <summary>
        /// The music restarts on the next counter update rather than at the switch itself, and only
        /// once for each SwitchEngine exit during auto spins.
        /// </summary>
        public void Handle(CountUpdate message)
        {
            if (_shouldRestoreMusic)
            {
                StartFreeSpinsSound();
                _shouldRestoreMusic = false;
            }
        }

        /// <summary>
        /// Clearing the flag first means a restart still pending when End arrives never fires.
        /// </summary>
        public override void Handle(End message)
        {
            _shouldRestoreMusic = false;
            base.Handle(message);
        }
    }
}
