/*
 * Hooks the state machine's InitGame entry so the watermark setup runs only once: the handler
 * detaches itself, awaits the initializer under the current stage's cancellation token, and then
 * hands the state provider's initial state to the engine controller. Subscribe has to run before
 * InitGame is entered, or the setup waits for a later entry.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Components;
using Slots.Common.StagesBase;

namespace TelmeRia.Shared.Slot.Watermarks
{
    /// <summary>
    /// Starts the watermarks of a machine when the game first enters InitGame: the watermark
    /// node is built (IWatermarkInitializer), then the engine puts the initial watermarks when
    /// IWatermarkInitializeStateProvider asks for them (as Slot272's mega symbol component starts).
    /// </summary>
    public class WatermarkComponent : SlotComponent
    {
        private readonly IWatermarkEngineController _engineController;
        private readonly IWatermarkInitializer _initializer;
        private readonly IWatermarkInitializeStateProvider _initializeStateProvider;
        private readonly IStageHolder _stageHolder;
        private readonly IGameStateMachine<SpinResponse> _stateMachine;

        public WatermarkComponent(IWatermarkEngineController engineController, IWatermarkInitializer initializer,
            IWatermarkInitializeStateProvider initializeStateProvider, IStageHolder stageHolder,
            IGameStateMachine<SpinResponse> stateMachine)
        {
            _engineController = engineController;
            _initializer = initializer;
            _initializeStateProvider = initializeStateProvider;
            _stageHolder = stageHolder;
            _stateMachine = stateMachine;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _stateMachine.GetInitGame().Entered += OnInitialize;
        }

        public override void Unsubscribe()
        {
            _stateMachine.GetInitGame().Entered -= OnInitialize;
            base.Unsubscribe();
        }

        private async void OnInitialize()
        {
            // Detaching first keeps a later re-entry of InitGame from running the setup again;
            // Unsubscribe's removal stays harmless, since removing a handler that is not attached
            // does nothing.
            _stateMachine.GetInitGame().Entered -= OnInitialize;
            await _initializer.InitializeAsync(_stageHolder.CurrentStage.StageCancellationToken);
            // This runs only after the initializer's await completes, so the engine starts on
            // whatever the initializer prepared.
            _engineController.Initialize(_initializeStateProvider.GetInitialWatermarksState());
        }
    }
}
