/*
 * Maps message-bus and game-state signals for free spins and auto spins onto protected virtual
 * hooks for subclasses to override. Every hook here is empty except OnGameStart, which only
 * unsubscribes itself so it runs once. Initialize builds a Slot125SlotSwitcher from the slot scene
 * and the multi-reel engines, and subclasses use it to change engines. It also subscribes
 * OnGameStart to the init-game state and OnFreeSpinsEnded to the end-free-spin-to-idle transition.
 * The free-spin hooks all receive the Stop state's current response, and Run is the empty runner
 * entry point.
 */
using System;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.AutoSpinEvents;
using TelmeRia.Slot.Events.SoundEvents;
using MinigameEngine;
using Monosyne.Events;
using Slots.Common;
using TelmeRia.Shared.Slot.MultiEngine;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot125.FreeSpins
{
    internal class Slot125BaseFreeSpinsComponent : ListenerSlotComponent,
                                                   IListener<global::TelmeRia.Slot.Events.AutoSpinEvents.Start>,
                                                   IListener<global::TelmeRia.Slot.Events.AutoSpinEvents.End>,
                                                   IListener<StartFreeSpinsClose>,
                                                   IListener<global::TelmeRia.Core.EventArgs.FreeSpins.End>,
                                                   IRunnerComponent
    {
        protected Slot125SlotSwitcher _slotSwitcher;

        public override void Initialize()
        {
            base.Initialize();

            var slotScene = MachineEnvironment.SlotScene;
            // Precondition: the environment must be a MultiEngineMachineEnvironment, otherwise the
            // cast yields null and reading MultiReelEngines on the next line throws.
            var multiEngineMachineEnvironment = MachineEnvironment as MultiEngineMachineEnvironment;
            _slotSwitcher = new Slot125SlotSwitcher(slotScene, multiEngineMachineEnvironment.MultiReelEngines);

            GameStateMachine.InitGame.ParamedEntered += OnGameStart;
            GameStateMachine.EndFreeSpinToIdle.Triggered += OnFreeSpinsEnded;
        }

        /// <summary>
        /// Only the free-spins-ended handler is removed here, because OnGameStart removes itself
        /// when it fires; the null check covers teardown without a state machine.
        /// </summary>
        public override void Unsubscribe()
        {
            base.Unsubscribe();

            if(GameStateMachine != null)
            {
                GameStateMachine.EndFreeSpinToIdle.Triggered -= OnFreeSpinsEnded;
            }
        }

        public void Handle(StartFreeSpinsClose message)
        {
            OnFreeSpinsStart(GameStateMachine.Stop.CurrentResponse);
        }

        public void Handle(global::TelmeRia.Slot.Events.AutoSpinEvents.Start message)
        {
            OnAutoSpinsStart();
        }

        public void Handle(global::TelmeRia.Slot.Events.AutoSpinEvents.End message)
        {
            OnAutoSpinsEnd();
        }

        /// <summary>
        /// This message drives the before-end hook, while OnFreeSpinsEnd comes from the state
        /// machine's end-free-spin-to-idle transition instead.
        /// </summary>
        public void Handle(global::TelmeRia.Core.EventArgs.FreeSpins.End message)
        {
            OnBeforeFreeSpinsEnd(GameStateMachine.Stop.CurrentResponse);
        }

        private void OnFreeSpinsEnded(Event e)
        {
            OnFreeSpinsEnd(GameStateMachine.Stop.CurrentResponse);
        }

        protected virtual void OnGameStart(SpinResponse current, SpinResponse previous)
        {
            GameStateMachine.InitGame.ParamedEntered -= OnGameStart;
        }

        protected virtual void OnAutoSpinsStart()
        {
        }

        protected virtual void OnAutoSpinsEnd()
        {
        }

        protected virtual void OnFreeSpinsStart(SpinResponse current)
        {
        }

        protected virtual void OnBeforeFreeSpinsEnd(SpinResponse current)
        {
        }

        protected virtual void OnFreeSpinsEnd(SpinResponse current)
        {
        }

        /// <summary>
        /// Called as the runner component; the optional awaiter may be null here.
        /// </summary>
        public virtual void Run(Awaiter<bool> awaiter = null)
        {
        }
    }
}
