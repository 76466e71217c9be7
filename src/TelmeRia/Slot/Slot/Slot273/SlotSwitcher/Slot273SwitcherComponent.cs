/*
 * Moves the slot between its regular and free spin reel engines as the game state changes. It
 * builds the slot switcher once on Initialize, listens to the free spin recovery and
 * end-of-free-spins transitions of the state machine, and handles UpdateMode messages sent by the
 * scatter selector popup. Each handler updates the free spins counter panel before switching. Free
 * spin zone ids are turned into engine indices through the free spins config mapping.
 */
namespace TelmeRia.Slot.Slot.Slot273.SlotSwitcher
{
    using System;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Core.BaseGame.GenericStateMachine;
    using TelmeRia.Core.EventArgs.FreeSpins;
    using TelmeRia.Shared.Slot.Components;
    using TelmeRia.Shared.Slot.MultiEngine.SlotSwitch;
    using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
    using TelmeRia.Shared.Slot.SlotCommon.Slot273.FreeSpins;
    using TelmeRia.Shared.Slot.SlotCommon.Slot273.Regular;
    using TelmeRia.Slot.Components;
    using TelmeRia.Slot.MultiEngine.SlotSwitch;
    using TelmeRia.Slot.Slot.Slot273.FreeSpins;
    using Monosyne.Events;
    using Monosyne.Fsm;
    using Slots.Common;

    public class Slot273SwitcherComponent : SlotComponent, IListener<UpdateMode>
    {
        readonly Func<Slot273SlotSwitcher> _switcherBuilder;
        readonly IEventAggregator _eventAggregator;
        readonly Slot273FreeSpinsCounterSwitchController _freeSpinsCounterSwitchController;
        readonly IResponseProvider<SpinResponse> _responseProvider;
        readonly IGameStateMachine<SpinResponse> _stateMachine;
        readonly Slot273RegularConfig _regularConfig;
        readonly Slot273FreeSpinsConfig _freeSpinConfig;

        /// <summary>
        /// Null until Initialize runs. Every handler calls Switch on it, so Initialize must run
        /// before any subscribed transition or message arrives.
        /// </summary>
        ISlotSwitcher _slotSwitcher;

        int RegularEngineIndex => _regularConfig.RegularEngineIndex;

        public Slot273SwitcherComponent(Func<Slot273SlotSwitcher> switcherBuilder,
            IEventAggregator eventAggregator,
            IGameStateMachine<SpinResponse> stateMachine,
            IResponseProvider<SpinResponse> responseProvider,
            Slot273RegularConfig regularConfig,
            Slot273FreeSpinsConfig freeSpinConfig,
            Slot273FreeSpinsCounterSwitchController freeSpinsCounterSwitchController)
        {
            _switcherBuilder = switcherBuilder;
            _eventAggregator = eventAggregator;
            _stateMachine = stateMachine;
            _responseProvider = responseProvider;
            _regularConfig = regularConfig;
            _freeSpinConfig = freeSpinConfig;
            _freeSpinsCounterSwitchController = freeSpinsCounterSwitchController;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // One handler serves all four end-of-free-spins transitions, whether the game then
            // goes to idle or to one of the big, mega or super win states.
            _stateMachine.GetInitToFreeSpinRecovery().Triggered += OnInitFreeSpinsTriggered;
            _stateMachine.GetEndFreeSpinToIdle().Triggered += OnEndFreeSpins;
            _stateMachine.GetEndOfFreeSpinsToBigWin().Triggered += OnEndFreeSpins;
            _stateMachine.GetEndOfFreeSpinsToMegaWin().Triggered += OnEndFreeSpins;
            _stateMachine.GetEndOfFreeSpinsToSuperWin().Triggered += OnEndFreeSpins;
            _eventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();
            _stateMachine.GetInitToFreeSpinRecovery().Triggered -= OnInitFreeSpinsTriggered;
            _stateMachine.GetEndFreeSpinToIdle().Triggered -= OnEndFreeSpins;
            _stateMachine.GetEndOfFreeSpinsToBigWin().Triggered -= OnEndFreeSpins;
            _stateMachine.GetEndOfFreeSpinsToMegaWin().Triggered -= OnEndFreeSpins;
            _stateMachine.GetEndOfFreeSpinsToSuperWin().Triggered -= OnEndFreeSpins;
            _eventAggregator.RemoveListener(this);
        }

        public override void Initialize()
        {
            base.Initialize();
            _slotSwitcher = CreateSlotSwitcher();
        }

        ISlotSwitcher CreateSlotSwitcher()
        {
            var switcher = _switcherBuilder();
            switcher.Initialize();
            return switcher;
        }

        void OnInitFreeSpinsTriggered(Event _)
        {
            // Used on recovery into free spins. The active game zone of the regular engine decides
            // both the panel state and the target engine.
            var currentGameZone = SpinResponseExtensions.GetActiveGameZone(_responseProvider.Current, RegularEngineIndex);
            _freeSpinsCounterSwitchController.SetPanelState(currentGameZone);
            // Zone ids are mapped to engine indices only while free spins remain. With none left,
            // the raw zone is passed to Switch unchanged.
            if (_responseProvider.Current.FreeSpins.Count > 0)
            {
                currentGameZone = MapFreeSpinEngineIndex(currentGameZone);
            }
            _slotSwitcher.Switch(currentGameZone);
        }

        void OnEndFreeSpins(Event _)
        {
            // The next game zone taken from the response picks the engine to return to, and the
            // counter panel is turned off.
            var currentGameZone = SpinResponseFeatureExtensions.GetNextGameZoneFeature(_responseProvider.Current, RegularEngineIndex);
            _freeSpinsCounterSwitchController.DisablePanel();
            _slotSwitcher.Switch(currentGameZone);
        }

        int MapFreeSpinEngineIndex(int index)
        {
            // Example: if the mapping gives 5 for 2, zone 2 selects engine 5.
            return _freeSpinConfig.FreeSpinsIndexMapping[index];
        }

        public void Handle(UpdateMode message)
        {
            var newIndex = message.FreeSpinModeId;
            // The panel receives the raw mode id, while the switcher receives the mapped engine
            // index.
            _freeSpinsCounterSwitchController.SetPanelState(newIndex);
            _slotSwitcher.Switch(MapFreeSpinEngineIndex(newIndex));
        }
    }
}
