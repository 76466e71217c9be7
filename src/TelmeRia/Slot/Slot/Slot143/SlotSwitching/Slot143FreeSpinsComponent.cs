/*
 * Switches the visible reel engine when free spins start or end and reports when the switch is
 * ready. On `Initialize` it builds a `Slot143SlotSwitcher`, forwards its ready event and flips
 * once to match the free-spin count in the last loaded spin result. Game state events then drive
 * it. Entering a scatter or the end of free spins marks the slot busy. Either the end-to-idle
 * trigger or a `StartFreeSpinsClose` message flips the slot using the current response's free-spin
 * count.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.SoundEvents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Shared.Slot.MultiEngine;
using Monosyne.Events;
using System;

namespace TelmeRia.Slot.Slot.Slot143.SlotSwitching
{
    internal class Slot143FreeSpinsComponent : ListenerSlotComponent, Slots.Common.IListener<StartFreeSpinsClose>
    {
        public event Action OnSlotReady;
        /// <summary>
        /// This value comes straight from the switcher, which is created in `Initialize`, so it can
        /// only be read after `Initialize` has run.
        /// </summary>
        public bool IsSlotReady => _slotSwitcher.IsSlotReady;

        readonly FooterComponent _footer;
        Slot143SlotSwitcher _slotSwitcher;

        public Slot143FreeSpinsComponent(FooterComponent footer)
        {
            _footer = footer;
        }

        public override void Initialize()
        {
            base.Initialize();

            var multiEngineEnv = (MultiEngineMachineEnvironment)base.MachineEnvironment;

            _slotSwitcher = new Slot143SlotSwitcher(MachineEnvironment.SlotScene, multiEngineEnv.MultiReelEngines, MachineEnvironment.SoundsScene );
            _slotSwitcher.OnSlotReady += () => OnSlotReady?.Invoke();
            // This aligns the engine with the restored state on load, before any state machine
            // event arrives.
            FlipSlot(MachineEnvironment.ResponseWrapper.GameResponse.lastSpinResult.freeSpins);

        }

        public override void Subscribe()
        {
            base.Subscribe();

            this.GameStateMachine.EndFreeSpinToIdle.Triggered += OnFreeSpinsEnded;
            this.GameStateMachine.Scatter.ParamedEntered += this.ScatterParamedEntered;
            this.GameStateMachine.EndOfFreeSpins.Entering += OnEndOfFreeSpinsEntering;
        }

        public override void Unsubscribe()
        {
            // The null check allows `Unsubscribe` to run even when no state machine was ever
            // attached.
            if (this.GameStateMachine != null)
            {
                this.GameStateMachine.EndFreeSpinToIdle.Triggered -= OnFreeSpinsEnded;
                this.GameStateMachine.Scatter.ParamedEntered -= this.ScatterParamedEntered;
                this.GameStateMachine.EndOfFreeSpins.Entering -= OnEndOfFreeSpinsEntering;
            }

            base.Unsubscribe();
        }

        void ScatterParamedEntered(SpinResponse current, SpinResponse previous)
        {
            SetSlotBusy();
        }

        private void OnEndOfFreeSpinsEntering()
        {
            SetSlotBusy();
        }

        public void Handle(StartFreeSpinsClose message)
        {
            // The count is read from the current stop response at the moment the free-spins start
            // popup closes.
            FlipSlot(GameStateMachine.Stop.CurrentResponse.FreeSpins.Count);
        }

        private void OnFreeSpinsEnded(Event e)
        {
            FlipSlot(GameStateMachine.Stop.CurrentResponse.FreeSpins.Count);
        }

        /// <summary>
        /// The footer shows a busy spin while the engines switch and goes back to idle once the
        /// awaited switch completes.
        /// </summary>
        async void FlipSlot(int freeSpinsCount)
        {
            _footer.Footer.ToBusySpin();
            await _slotSwitcher.SwitchEngines(freeSpinsCount);
            _footer.Footer.ToIdleSpin();
        }

        void SetSlotBusy()
        {
            _slotSwitcher.SetSlotBusy();
        }
    }
}
