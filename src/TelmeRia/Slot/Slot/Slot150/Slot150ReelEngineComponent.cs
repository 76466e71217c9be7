/*
 * Drives switching between the main reel engine and the mini slots while the game state machine
 * passes through its SwitchEngine state. On entering, it may announce that mini slots have
 * started, then asks the mini slot switcher to switch to a slot or hide one. On entered, it
 * resumes the state machine once the switcher's animation is done. On exit back to zone 0 it
 * announces that the mini slots are complete. A SwitchEngineAllowedEvent can also resume the
 * machine, and the _switchingInProgress flag keeps these paths from overlapping.
 */
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Slot.Slot118;
using TelmeRia.Slot.Slot.Slot118.Events;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Ext.Utils;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot150
{
    internal class Slot150ReelEngineComponent : MultiEngineReelEngineComponent, IListener<Slot118Events.SwitchEngineAllowedEvent>
    {
        private Slot150MiniSlotsSwitcher _slot118MiniSlotsSwitcher;
        private readonly Slot118LogoAnticipationHelper _anticipationHelper;
        private readonly Slot118GameZoneManager _gameZoneManager;
        /// <summary>
        /// Guards against starting a second switch while one is animating. It is cleared in
        /// SwitchEngineEntered, directly or by the Done callback registered there.
        /// </summary>
        private bool _switchingInProgress;
        /// <summary>
        /// Set only by GetStateMachineInternal; Subscribe and Unsubscribe dereference it, so that
        /// method has to run before them.
        /// </summary>
        private Slot118GameStateMachine<SpinResponse> _stateMachine;

        public Slot150ReelEngineComponent(
            Slot150MiniSlotsSwitcher miniSlotSwitcher,
            Slot118LogoAnticipationHelper anticipationHelper,
            Slot118GameZoneManager gameZoneManager) : base(false)
        {
            _slot118MiniSlotsSwitcher = miniSlotSwitcher;
            _anticipationHelper = anticipationHelper;
            _gameZoneManager = gameZoneManager;
        }

        /// <summary>
        /// Returns the game-specific state machine and caches it in the same step, so its
        /// SwitchEngine state events can be reached later.
        /// </summary>
        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            return _stateMachine = MachineEnvironment.GetGameStateMachine<Slot118GameStateMachine<SpinResponse>>();
        }

        /// <summary>
        /// Hands the reel engine list to the switcher after base initialization; the switcher then
        /// works on these same engine objects.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            _slot118MiniSlotsSwitcher.ReelsEngines = ReelEngines;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.EventAggregator.AddListener(this);
            _stateMachine.SwitchEngine.Entering += OnSwitchEngineEntering;
            _stateMachine.SwitchEngine.Entered += SwitchEngineEntered;
            _stateMachine.SwitchEngine.Exited += OnSwitchEngineExited;
        }

        /// <summary>
        /// Detaches in the reverse order of Subscribe: its own listener and state handlers first,
        /// then the base subscriptions.
        /// </summary>
        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);
            _stateMachine.SwitchEngine.Entering -= OnSwitchEngineEntering;
            _stateMachine.SwitchEngine.Entered -= SwitchEngineEntered;
            _stateMachine.SwitchEngine.Exited -= OnSwitchEngineExited;
            base.Unsubscribe();
        }

        /// <summary>
        /// Unloads and drops the switcher before the base unload; the null-conditional call lets a
        /// repeated Unload pass.
        /// </summary>
        public override void Unload(LoadContext context)
        {
            _slot118MiniSlotsSwitcher?.Unload();
            _slot118MiniSlotsSwitcher = null;
            base.Unload(context);
        }

        /// <summary>
        /// Zone 0 means the main engine comes next, so leaving the switch state with that zone
        /// marks the end of the mini slot run.
        /// </summary>
        private void OnSwitchEngineExited()
        {
            if (_gameZoneManager.NextGameZone == 0)
                MachineEnvironment.EventAggregator.SendMessage(new Slot118Events.MiniSlotsCompleted());
        }

        /// <summary>
        /// If the switcher's animation has already finished, the flag is cleared and the state
        /// machine resumes at once. Otherwise both happen in a one-shot Done handler that removes
        /// itself, so the machine stays paused until the animation ends.
        /// </summary>
        private void SwitchEngineEntered()
        {
            if (_slot118MiniSlotsSwitcher.ActionActivator.Action.IsDone)
            {
                _switchingInProgress = false;
                GameStateMachine.Resume();
                return;
            }
            EventUtils.SubscribeFireOnceEvent(b => _slot118MiniSlotsSwitcher.ActionActivator.Action.Done += b,
                b => _slot118MiniSlotsSwitcher.ActionActivator.Action.Done -= b,
                () =>
                {
                    GameStateMachine.Resume();
                    _switchingInProgress = false;
                });
        }

        /// <summary>
        /// Reads the Stop state's response and the next zone before switching. MiniSlotsStarted,
        /// which carries the reels without mini slots and the target zone, is sent only when the
        /// main engine is active or no engine switch will happen.
        /// </summary>
        private void OnSwitchEngineEntering()
        {
            var response = GameStateMachine.Stop.CurrentResponse;
            var gameZone = _gameZoneManager.NextGameZone;
            if (_gameZoneManager.IsMainEngineActive || !_gameZoneManager.WillEngineBeSwitched)
            {
                MachineEnvironment.EventAggregator.SendMessage(new Slot118Events.MiniSlotsStarted(
                    _anticipationHelper.GetReelsWithoutMiniSlots(response.ViewReels), gameZone));
            }

            SwitchEngines(_gameZoneManager.ActiveGameZone, gameZone);
        }

        /// <summary>
        /// A call made while a switch is animating does nothing. Zone 0 hides the current mini slot
        /// instead of switching to another; any other zone switches from activeZone to
        /// nextGameZone.
        /// </summary>
        public void SwitchEngines(int activeZone, int nextGameZone)
        {
            if (_switchingInProgress)
                return;
            _switchingInProgress = true;
            if (nextGameZone == 0)
            {
                _slot118MiniSlotsSwitcher.HideLastMiniSlot(activeZone, nextGameZone);
                return;
            }

            _slot118MiniSlotsSwitcher.SwitchMiniSlot(activeZone, nextGameZone);
        }

        /// <summary>
        /// The active engine's index is compared directly with the next zone number. The machine
        /// resumes only when an engine is active, that index differs from the next zone and no
        /// switch is animating; active index 2 with next zone 2 does nothing.
        /// </summary>
        public void Handle(Slot118Events.SwitchEngineAllowedEvent message)
        {
            var activeEngineIndex = ReelEngines.IndexOf(ReelEngines.FirstOrDefault(x => x.Active));
            if (activeEngineIndex == -1 || activeEngineIndex == (int) _gameZoneManager.NextGameZone ||
                _switchingInProgress)
                return;
            GameStateMachine.Resume();
        }

        /// <summary>
        /// Builds engine number index from the matching entries of the environment's per-engine
        /// collections and initializes it before returning it.
        /// </summary>
        protected override ReelEngine CreateReelEngine(int index, MultiEngineMachineEnvironment environment)
        {
            return new ReelEngine(environment.Game, environment.MultiIconRenderObjects[index],
                    environment.MultiAnimIconRenderObjects[index], environment.MultiIconModels[index],
                    environment.MultiReelsConfigs[index], environment.MultIconEnumerators[index], true)
                .Initialize();
        }
    }
}
