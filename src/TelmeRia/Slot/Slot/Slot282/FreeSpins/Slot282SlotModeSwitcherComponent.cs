/*
 * Switches the slot between its regular and free-spins reel engines in step with the game state
 * machine. Subscribe hooks three routes into free spins: the scatter-to-free-spin transition, and
 * entering the begin-free-spins or free-spin-recovery states, all of which switch unconditionally.
 * The init-to-scatter transition switches only when the current response satisfies the
 * "IsFreeSpins" condition. Entering end-of-free-spins switches back to the regular engine. Each
 * switch changes the engine and then sets that engine's icons from the current response's view
 * reels, so Initialize must have run first to set up the slot switcher.
 */
using System;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Switcher;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot273.Icons;
using TelmeRia.Slot.Slot.Slot277.SlotSwitcher;
using Monosyne.Events;

namespace TelmeRia.Slot.Slot.Slot282.FreeSpins
{
    public class Slot282SlotModeSwitcherComponent : SlotComponent
    {
        #region Fields

        private readonly IGameStateMachine<SpinResponse> _gameStateMachine;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        private readonly Slot273IconsSwitcher _iconsSwitcher;
        private readonly Slot277SlotSwitcherConfig _switcherConfig;
        private readonly Slot277SlotSwitcher _slotSwitcher;

        private readonly ICondition _freeSpinStartCondition;

        #endregion

        #region Constructors

        public Slot282SlotModeSwitcherComponent(
            IGameStateMachine<SpinResponse> gameStateMachine,
            IResponseProvider<SpinResponse> responseProvider,
            IConditionProvider conditionProvider,
            Slot273IconsSwitcher iconsSwitcher,
            Slot277SlotSwitcherConfig switcherConfig,
            Slot277SlotSwitcher slotSwitcher)
        {
            _gameStateMachine = gameStateMachine;
            _responseProvider = responseProvider;
            _iconsSwitcher = iconsSwitcher;
            _switcherConfig = switcherConfig;
            _slotSwitcher = slotSwitcher;

            // The condition is looked up once and bound to the response provider, so IsSatisfied
            // judges whichever response is current when it is called, not the one present at
            // construction.
            _freeSpinStartCondition = conditionProvider.GetCondition<IResponseCondition<SpinResponse>>("IsFreeSpins").WrapWithProvider(_responseProvider);
        }

        public override void Initialize()
        {
            base.Initialize();
            // The slot switcher is initialized once, after the base component; every later Switch
            // call from the handlers relies on this.
            _slotSwitcher.Initialize();
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _gameStateMachine.GetScatterToFreeSpin().Triggered += ToFreeSpinModeTriggered;
            // Unlike the scatter-to-free-spin transition, this one goes through a check of the
            // current response before switching.
            _gameStateMachine.GetInitToScatter().Triggered += ToFreeSpinModeRecovery;

            _gameStateMachine.GetFreeSpinRecovery().Entered += ToFreeSpinMode;
            _gameStateMachine.GetBeginFreeSpins().Entered += ToFreeSpinMode;

            _gameStateMachine.GetEndOfFreeSpins().Entered += ToRegularMode;
        }

        public override void Unsubscribe()
        {
            // Handlers are removed in the reverse order of Subscribe, and each removal names the
            // same method as its addition so it detaches.
            _gameStateMachine.GetEndOfFreeSpins().Entered -= ToRegularMode;

            _gameStateMachine.GetBeginFreeSpins().Entered -= ToFreeSpinMode;
            _gameStateMachine.GetFreeSpinRecovery().Entered -= ToFreeSpinMode;

            _gameStateMachine.GetInitToScatter().Triggered -= ToFreeSpinModeRecovery;
            _gameStateMachine.GetScatterToFreeSpin().Triggered -= ToFreeSpinModeTriggered;

            base.Unsubscribe();
        }

        #endregion

        #region State Machine Callbacks

        private void ToFreeSpinModeRecovery(Event obj)
        {
            // When the current response is not a free-spins one, the engine and icons are left
            // unchanged.
            if (_freeSpinStartCondition.IsSatisfied())
            {
                ToFreeSpinMode();
            }
        }

        private void ToFreeSpinModeTriggered(Event e)
        {
            ToFreeSpinMode();
        }

        private void ToFreeSpinMode()
        {
            // The engine is switched first, and then its icons are filled from ViewReels; both
            // calls use the same FreeSpinsEngineIndex from the config.
            _slotSwitcher.Switch(_switcherConfig.FreeSpinsEngineIndex);
            _iconsSwitcher.SetCurrentIconsForEngine(_switcherConfig.FreeSpinsEngineIndex, _responseProvider.Current.ViewReels);
        }

        private void ToRegularMode()
        {
            // Mirrors ToFreeSpinMode with RegularEngineIndex, using the ViewReels of the response
            // that is current when end-of-free-spins is entered.
            _slotSwitcher.Switch(_switcherConfig.RegularEngineIndex);
            _iconsSwitcher.SetCurrentIconsForEngine(_switcherConfig.RegularEngineIndex, _responseProvider.Current.ViewReels);
        }

        #endregion
    }
}
