/*
 * Keeps reel watermarks in line with the game. After each request it copies the current response's
 * dynamic icons onto the watermark engine as won watermarks. It also switches the watermark look
 * between active and inactive when the denomination feature flag changes. The flag is first read
 * when the state machine enters InitGame and is read again on every BetChanged message. The last
 * value seen is kept, so the controller is only called on a real change. Subscribe and Unsubscribe
 * attach and detach the same three hooks.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.EventArgs;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.Watermarks;
using TelmeRia.Slot.Common.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Slot.Slot137.Watermarks;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Icons.Specials.Win;
using TelmeRia.Slot.SlotCommon.Interruptions;
using Monosyne;
using Monosyne.Fsm;
using Slots.API.CommandProcessing.Commands;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot270.Watermark
{
    public class Slot270WatermarkComponent : SlotComponent, IListener<BetChanged>
    {
        private readonly WatermarkEngineController<Slot270WaterItem> _watermarkEngineController;
        private readonly IEventAggregator _eventAggregator;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IDenominationFeatureStateProvider _denominationFeatureStateProvider;
        private readonly IGraphicsSlotParams _slotParams;
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private readonly Slot270WatermarkController _watermarkController;
        /// <summary>
        /// Fetched once in the constructor, so the Entered handler is attached to and detached from
        /// the same state instance.
        /// </summary>
        private readonly BaseState _initGame;
        /// <summary>
        /// The last flag passed to the controller; it is false until InitGame is entered.
        /// </summary>
        private bool _isFeatureActive;

        public Slot270WatermarkComponent(WatermarkEngineController<Slot270WaterItem> watermarkEngineController,
            IGameStateMachine<SpinResponse> stateMachine, IEventAggregator eventAggregator,
            IResponseProvider<SpinResponse> responseProvider, IDenominationFeatureStateProvider denominationFeatureStateProvider, IGraphicsSlotParams slotParams, Slot270WatermarkController watermarkController)
        {
            _watermarkEngineController = watermarkEngineController;
            _stateMachine = stateMachine;
            _eventAggregator = eventAggregator;
            _responseProvider = responseProvider;
            _denominationFeatureStateProvider = denominationFeatureStateProvider;
            _slotParams = slotParams;
            _watermarkController = watermarkController;
            _initGame = stateMachine.GetState<BaseState>("InitGame");
        }

        /// <summary>
        /// Pushes the current flag without comparing, which sets the baseline that Handle compares
        /// against.
        /// </summary>
        private void OnInitGame()
        {
            _isFeatureActive = _denominationFeatureStateProvider.IsDenominationFeatureActive();
            _watermarkController.SetWatermarkState(_isFeatureActive);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _eventAggregator.AddListener(this);
            // OnResponseGet reads the current response each time the make-request state exits.
            _stateMachine.GetMakeRequest().Exited += OnResponseGet;
            _initGame.Entered += OnInitGame;
        }

        public override void Unsubscribe()
        {
            _eventAggregator.RemoveListener(this);
            _stateMachine.GetMakeRequest().Exited -= OnResponseGet;
            _initGame.Entered -= OnInitGame;
            base.Unsubscribe();
        }

        private void OnResponseGet()
        {
            // For each dynamic icon, its position is turned into a reel and line using the reel
            // count, its value is wrapped in a Slot270WaterItem, and it is set as a won watermark
            // at that point. If there are no icons, nothing changes.
            foreach (var item in _responseProvider.Current.GetDynamicIcons())
            {
                var engine = _watermarkEngineController.Engine;

                var index = item.position.GetIndex(_slotParams.ReelCount);
                var point = new Point(index.Reel, index.Line);

                var itenWithValue = new Slot270WaterItem(item.value);

                engine.SetWonWatermark(point, itenWithValue);
            }
        }

        public void Handle(BetChanged message)
        {
            var isNewFeatureFlag = _denominationFeatureStateProvider.IsDenominationFeatureActive();

            // Ignores bet changes that leave the flag unchanged, for example true before and true
            // after.
            if (isNewFeatureFlag == _isFeatureActive)
            {
                return;
            }

            // The controller is called before the stored flag is updated.
            _watermarkController.SetWatermarkState(isNewFeatureFlag);
            _isFeatureActive = isNewFeatureFlag;
        }
    }
}
