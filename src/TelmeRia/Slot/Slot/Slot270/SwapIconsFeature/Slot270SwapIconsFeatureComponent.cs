/*
 * Keeps the swap-feature progress panel in line with game state. On InitGame it first builds the
 * provider's step list from the start-game response and then restores the panel. On entering
 * Scatter it restores the panel again from the current data. Both handlers are attached in
 * Subscribe and detached in Unsubscribe.
 */
namespace TelmeRia.Slot.Slot.Slot270.SwapIconsFeature
{
    using Components;
    using Core.BaseGame.GenericStateMachine;
    using Core.ReelNetAPI;
    using Monosyne.Fsm;

    internal class Slot270SwapIconsFeatureComponent : SlotComponent
    {
        private readonly Slot270SwapIconsFeaturePanelController _featurePanelController;
        private readonly Slot270SwapIconsFeatureDataProvider _swapDataProvider;
        
        private readonly BaseState _initGame;
        private readonly BaseState _scatter;


        public Slot270SwapIconsFeatureComponent(IGameStateMachine<SpinResponse> stateMachine,
                                                Slot270SwapIconsFeaturePanelController featurePanelController,
                                                Slot270SwapIconsFeatureDataProvider swapDataProvider)
        {
            _featurePanelController = featurePanelController;
            _swapDataProvider = swapDataProvider;

            // Looked up by name once, at construction; both state names must already exist in the
            // machine.
            _initGame = stateMachine.GetState<BaseState>("InitGame");
            _scatter = stateMachine.GetState<BaseState>("Scatter");
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _initGame.Entered += OnInitGame;
            _scatter.Entered += OnScatterEntered;
        }

        public override void Unsubscribe()
        {
            _initGame.Entered -= OnInitGame;
            _scatter.Entered -= OnScatterEntered;
            base.Unsubscribe();
        }
      
        private void OnInitGame()
        {
            // Has to come before the panel restore, because the provider's step list stays empty
            // until InitProgress fills it.
            _swapDataProvider.InitProgress();
            InitProgressPanel();
        }

        private void OnScatterEntered()
        {
            InitProgressPanel();
        }

        private void InitProgressPanel()
        {
            // stepsPassed is discarded, but the call still overwrites the provider's remembered
            // previous id.
            var currentProgressId = _swapDataProvider.GetCurrentProgressId(out _);
            var currentProgress = _swapDataProvider.GetCurrentProgress();
            var correctProgress = _swapDataProvider.GetCorrectProgress(currentProgress);
            var remainToReachProgress = _swapDataProvider.GetRemainToReachProgress(currentProgressId, currentProgress);
            _featurePanelController.RestoreFeaturePanel(currentProgressId, correctProgress, remainToReachProgress);
        }
    }
}
