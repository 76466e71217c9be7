/*
 * Drives the multi-engine reels through the SwitchEngine state and turns its phases into mini-slot
 * events. On entering, it announces the mini-slot start and respin start when leaving the main
 * engine or staying put, then has the switcher show the next mini-slot or hide the last one. On
 * entered, it holds the state machine until the switcher's action is done and then resumes it. On
 * exit back to zone 0, it announces completion and respin end. A SwitchEngineAllowedEvent resumes
 * the machine only while the active engine differs from the next zone and no switch runs.
 * Subscribe relies on _stateMachine, which GetStateMachineInternal sets.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Common;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.Slot.Slot118.Events;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Common.Infra;
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using ReelsEngine.V2ToV3Migration;
using System;
using System.Linq;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;

namespace TelmeRia.Slot.Slot.Slot118
{
    internal class Slot118ReelEngineComponent : MultiEngineReelEngineComponent,
        Slots.Common.IListener<Slot118Events.SwitchEngineAllowedEvent>,
        Slots.Common.IListener<Stop>
    {
        private readonly Slots.Common.IEventAggregator _eventAggregator;
        private readonly Slot118LogoAnticipationHelper _anticipationHelper;
        private readonly Slot118GameZoneManager _gameZoneManager;
        private Slot118MiniSlotsSwitcher _slot118MiniSlotsSwitcher;
        /// <summary>
        /// Set by SwitchEngines and cleared only when the switcher's action is done, so the pair
        /// must stay balanced or later switches are ignored.
        /// </summary>
        private bool _switchingInProgress;
        private Slot118GameStateMachine<SpinResponse> _stateMachine;

        public Slot118ReelEngineComponent(Slots.Common.IEventAggregator eventAggregator,
            Slot118MiniSlotsSwitcher miniSlotSwitcher, Slot118LogoAnticipationHelper anticipationHelper,
            Slot118GameZoneManager gameZoneManager) : base(false)
        {
            _eventAggregator = eventAggregator;
            _slot118MiniSlotsSwitcher = miniSlotSwitcher;
            _anticipationHelper = anticipationHelper;
            _gameZoneManager = gameZoneManager;
        }

        protected override Core.BaseGame.GameStateMachine.IGameStateMachine<SpinResponse> GetStateMachineInternal()
            => _stateMachine = MachineEnvironment.GetGameStateMachine<Slot118GameStateMachine<SpinResponse>>();

        public override void Initialize()
        {
            base.Initialize();

            // The switcher shares the engine list and needs it before any switch runs, so this has
            // to follow base.Initialize.
            _slot118MiniSlotsSwitcher.ReelsEngines = ReelEngines;
        }
        public override void Subscribe()
        {
            base.Subscribe();

            _eventAggregator.AddListener(this);
            _stateMachine.SwitchEngine.Entering += OnSwitchEngineEntering;
            _stateMachine.SwitchEngine.Entered += SwitchEngineEntered;
            _stateMachine.SwitchEngine.Exited += OnSwitchEngineExited;
        }

        private void OnSwitchEngineExited()
        {
            // Zone 0 is the main game, so returning there closes the mini-slot round.
            if (_gameZoneManager.NextGameZone == 0)
            {
                _eventAggregator.SendMessage(new Slot118Events.MiniSlotsCompleted());
                _eventAggregator.SendMessage<RespinEvents.End>();
            }
        }
        public override void Unsubscribe()
        {
            _eventAggregator.RemoveListener(this);
            _stateMachine.SwitchEngine.Entering -= OnSwitchEngineEntering;
            _stateMachine.SwitchEngine.Entered -= SwitchEngineEntered;
            _stateMachine.SwitchEngine.Exited -= OnSwitchEngineExited;
            base.Unsubscribe();
        }

        public override void Unload(LoadContext context)
        {
            _slot118MiniSlotsSwitcher?.Unload();
            _slot118MiniSlotsSwitcher = null;
            base.Unload(context);
        }

        private void SwitchEngineEntered()
        {
            // If the switch animation has already finished, the handler resumes at once, because a
            // Done event that already fired would never call back.
            if (_slot118MiniSlotsSwitcher.ActionActivator.Action.IsDone)
            {
                GameStateMachine.Resume();
                _switchingInProgress = false;
                return;
            }

            // The Done handler is attached once and removed after it fires, so a later run of the
            // same action does not resume the machine twice.
            _slot118MiniSlotsSwitcher.ActionActivator.Action.SubscribeFireOnceEvent(
                b => { _slot118MiniSlotsSwitcher.ActionActivator.Action.Done += b; },
                b => { _slot118MiniSlotsSwitcher.ActionActivator.Action.Done -= b; }, () =>
                {
                    GameStateMachine.Resume();
                    _switchingInProgress = false;
                });
        }

        private void OnSwitchEngineEntering()
        {
            var response = GameStateMachine.Stop.CurrentResponse;
            var nextGameZone = _gameZoneManager.NextGameZone;
            // The start events go out when moving from the main engine into a mini-slot, or when
            // the zone will not change. A move between two mini-slots sends nothing new.
            if (_gameZoneManager.IsMainEngineActive || !_gameZoneManager.WillEngineBeSwitched)
            {
                _eventAggregator.SendMessage(new Slot118Events.MiniSlotsStarted(
                    _anticipationHelper.GetReelsWithoutMiniSlots(response.ViewReels), nextGameZone));
                _eventAggregator.SendMessage<RespinEvents.Start>();
            }
            SwitchEngines(_gameZoneManager.ActiveGameZone, nextGameZone);
        }

        /// <summary>
        /// Re-entrant calls are ignored while a switch is running; the flag is cleared in
        /// SwitchEngineEntered, at once or by the Done handler set there.
        /// </summary>
        public void SwitchEngines(int activeZone, int nextGameZone)
        {
            if (_switchingInProgress)
                return;
            _switchingInProgress = true;
            if (nextGameZone == 0)
            {
                _slot118MiniSlotsSwitcher.HideLastMiniSlot(activeZone, nextGameZone);
            }
            else
                _slot118MiniSlotsSwitcher.SwitchMiniSlot(activeZone, nextGameZone);
        }

        public void Handle(Slot118Events.SwitchEngineAllowedEvent message)
        {
            // Index of the first active engine, or -1 if none is active. Resuming is skipped when
            // the active engine already equals the next zone, because no switch is pending then.
            var enginesSwitchedCount = ReelEngines.IndexOf(ReelEngines.FirstOrDefault(x => x.Active));
            if (enginesSwitchedCount == -1 || enginesSwitchedCount == _gameZoneManager.NextGameZone ||
                _switchingInProgress)
                return;
            GameStateMachine.Resume();
        }

        public void Handle(Stop message)
        {
            // Sends RespinEvents.Start only on the spin where the respin count first becomes
            // positive. For example, previous 0 and current 3 sends it, while 3 then 2 does not.
            if (PreviousResponse != null
                && CurrentResponse.ReSpinCount > 0 && PreviousResponse.ReSpinCount == 0)
            {
                _eventAggregator.SendMessage<RespinEvents.Start>();
            }
        }

        protected override Core.ReelEngine CreateReelEngine(int index, MultiEngineMachineEnvironment environment)
        {
            // Each engine is built from the per-index entries of the multi-engine environment, so
            // index must be within all of those lists.
            return new Core.ReelEngine(environment.Game, environment.MultiIconRenderObjects[index],
                environment.MultiAnimIconRenderObjects[index],
                environment.MultiIconModels[index], environment.MultiReelsConfigs[index],
                environment.MultIconEnumerators[index], true).Initialize();
        }
    }
}
