/*
 * Swaps the slot between its regular and free-spins reel engines as the game state machine moves
 * into and out of free spins. Initialize builds and initializes the switcher; every handler calls
 * Switch on it, so Initialize must run before any subscribed event fires. Entering free spins,
 * either normally or through recovery from init, activates the free-spins engine, shows the
 * free-spins top panel and hides progress. Ending free spins by the idle, big-win or mega-win
 * transition, or exiting the EndOfSuperFreeSpins state, restores the regular engine and progress
 * display, refreshes the average-bet indicator and restores the last bet.
 */
using System;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.AverageBet;
using TelmeRia.Shared.Slot.FakeReels;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Switcher;
using TelmeRia.Slot.Slot.Slot277.AverageBet;
using TelmeRia.Slot.Slot.Slot277.FreeSpins;
using TelmeRia.Slot.Slot.Slot277.Progress.Controllers;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using Monosyne.Events;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot277.SlotSwitcher
{
    public class Slot277ModeSwitcherComponent: SlotComponent
    {
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private readonly Slot277SlotSwitcherConfig _slotSwitcherConfig;
        private readonly Func<Slot277SlotSwitcher> _slotSwitcherBuilder;
        private readonly Slot277ProgressAppearingController _progressAppearingController;
        private readonly Slot277FreeSpinsTopPanelController _freeSpinsTopPanelController;
        private readonly Slot277AverageBetIndicatorController _averageBetIndicatorController;
        private readonly IAverageBetController _averageBetController;
        private readonly IFakeReelsController _fakeReelsController;
        /// <summary>
        /// Assigned in Initialize and null until then.
        /// </summary>
        private ISlotSwitcher _slotSwitcher;

        public Slot277ModeSwitcherComponent(IGameStateMachine<SpinResponse> stateMachine,
            Slot277SlotSwitcherConfig slotSwitcherConfig,
            Func<Slot277SlotSwitcher> slotSwitcherBuilder,
            Slot277ProgressAppearingController progressAppearingController,
            Slot277FreeSpinsTopPanelController freeSpinsTopPanelController,
            Slot277AverageBetIndicatorController averageBetIndicatorController,
            IAverageBetController averageBetController,
            IFakeReelsController fakeReelsController)
        {
            _stateMachine = stateMachine;
            _slotSwitcherConfig = slotSwitcherConfig;
            _slotSwitcherBuilder = slotSwitcherBuilder;
            _progressAppearingController = progressAppearingController;
            _freeSpinsTopPanelController = freeSpinsTopPanelController;
            _averageBetIndicatorController = averageBetIndicatorController;
            _averageBetController = averageBetController;
            _fakeReelsController = fakeReelsController;
        }

        public override void Initialize()
        {
            base.Initialize();
            _slotSwitcher = CreateSlotSwitcher();
        }

        public override void Subscribe()
        {
            base.Subscribe();
            
            // Both entering BeginFreeSpins and the init-to-free-spin-recovery transition lead to
            // the same free-spins mode switch.
            _stateMachine.GetBeginFreeSpins().Entering += OnEnteringFreeSpins;
            _stateMachine.GetInitToFreeSpinRecovery().Triggered += OnStartFreeSpins;
            // Three different end-of-free-spins transitions share one handler, so whichever route
            // ends the run, regular mode is restored.
            _stateMachine.GetEndFreeSpinToIdle().Triggered += OnEndFreeSpins;
            _stateMachine.GetEndOfFreeSpinsToBigWin().Triggered += OnEndFreeSpins;
            _stateMachine.GetEndOfFreeSpinsToMegaWin().Triggered += OnEndFreeSpins;
            // Super free spins return to regular mode when this named state is exited rather than
            // on a transition; the string must name a response state on the machine.
            _stateMachine.GetResponseState("EndOfSuperFreeSpins").Exited += SwitchToRegularSpinsMode;
        }

        public override void Unsubscribe()
        {
            // Detaches exactly the handlers Subscribe attached; base.Unsubscribe runs last here,
            // while base.Subscribe runs first there.
            _stateMachine.GetEndOfFreeSpinsToMegaWin().Triggered -= OnEndFreeSpins;
            _stateMachine.GetEndOfFreeSpinsToBigWin().Triggered -= OnEndFreeSpins;
            _stateMachine.GetEndFreeSpinToIdle().Triggered -= OnEndFreeSpins;
            _stateMachine.GetInitToFreeSpinRecovery().Triggered -= OnStartFreeSpins;
            _stateMachine.GetBeginFreeSpins().Entering -= OnEnteringFreeSpins;
            _stateMachine.GetResponseState("EndOfSuperFreeSpins").Exited -= SwitchToRegularSpinsMode;
            base.Unsubscribe();
        }

        private ISlotSwitcher CreateSlotSwitcher()
        {
            var slotSwitcher = _slotSwitcherBuilder.Invoke();
            // The switcher is initialized before it is stored, so its activation controllers are
            // registered before any Switch call.
            slotSwitcher.Initialize();
            return slotSwitcher;
        }

        private void OnEnteringFreeSpins()
        {
            SwitchToFreeSpinsMode();
        }

        private void OnStartFreeSpins(Event e)
        {
            SwitchToFreeSpinsMode();
        }

        private void OnEndFreeSpins(Event e)
        {
            SwitchToRegularSpinsMode();
        }

        /// <summary>
        /// Also attached directly as the Exited handler, which passes no event argument. Unlike the
        /// free-spins switch, it also updates the average-bet indicator and restores the last bet.
        /// </summary>
        private void SwitchToRegularSpinsMode()
        {
            _slotSwitcher.Switch(_slotSwitcherConfig.RegularEngineIndex);
            // Runs after Switch, so the fake-reels update happens with the newly selected engine
            // active.
            _fakeReelsController.UpdateFakeReels();
            _progressAppearingController.Show();
            _freeSpinsTopPanelController.Hide();
            _averageBetIndicatorController.UpdateIndicator();
            _averageBetController.SetLastBet();
        }

        private void SwitchToFreeSpinsMode()
        {
            _slotSwitcher.Switch(_slotSwitcherConfig.FreeSpinsEngineIndex);
            _fakeReelsController.UpdateFakeReels();
            _progressAppearingController.Hide();
            _freeSpinsTopPanelController.Show();
        }
    }
}
