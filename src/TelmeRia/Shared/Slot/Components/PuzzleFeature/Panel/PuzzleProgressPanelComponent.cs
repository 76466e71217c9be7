using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.Events.BetEvents;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;

namespace TelmeRia.Shared.Slot.Components.PuzzleFeature.Panel
{
    /// <summary>
    /// The progress panel component of the puzzle feature. Besides the progress and its bonus, it keeps
    /// the feature's status: the collectible level the bet reaches (from the feature manager the factory
    /// builds on the start game), not allowed while the spin's progressive is inactive, and locked
    /// during free spins, keeping whether it was active. The panel's tooltip is a node of the slot scene.
    /// </summary>
    internal class PuzzleProgressPanelComponent : ProgressPanelComponent<PuzzleProgressPanel>, IListener<BetChanged>
    {
        private readonly IPuzzleFeatureActivationFactory _featureActivationFactory;

        private PuzzleFeatureActivationManager _featureActivationManager;
        private ControlNode _puzzleTooltip;
        private bool _isLocked;

        public PuzzleProgressPanelComponent(PuzzleProgressPanel progressPanel, ISlotBonus progressBonus,
            IPuzzleFeatureActivationFactory featureActivationFactory)
            : base(progressPanel, progressBonus)
        {
            _featureActivationFactory = featureActivationFactory;
        }

        public override void Initialize()
        {
            base.Initialize();

            _featureActivationManager = _featureActivationFactory.Create(MachineEnvironment.BetManager, StartGameResponse);
            _progressPanel.SetMinFeatureValue(_featureActivationManager.GetMinFeatureActivationBet);
            _puzzleTooltip = GetTooltip();

            SetFeatureStatus(GetFeatureStatus(StartGameResponse));
        }

        public override void Deinitialize()
        {
            _progressPanel.Deinitialize();
            base.Deinitialize();
        }

        public override void Subscribe()
        {
            base.Subscribe();

            MachineEnvironment.EventAggregator.AddListener(this);
            GameStateMachine.BeginFreeSpins.ParamedEntering += OnFreeSpinsEntering;
            GameStateMachine.FreeSpinRecovery.ParamedEntering += OnFreeSpinsEntering;
            GameStateMachine.EndOfFreeSpins.ParamedEntering += OnEndOfFreeSpinsEntering;
        }

        public override void Unsubscribe()
        {
            MachineEnvironment?.EventAggregator.RemoveListener(this);
            if (GameStateMachine != null)
            {
                GameStateMachine.BeginFreeSpins.ParamedEntering -= OnFreeSpinsEntering;
                GameStateMachine.FreeSpinRecovery.ParamedEntering -= OnFreeSpinsEntering;
                GameStateMachine.EndOfFreeSpins.ParamedEntering -= OnEndOfFreeSpinsEntering;
            }

            base.Unsubscribe();
        }

        public void Handle(BetChanged message)
        {
            if (!_isLocked)
            {
                SetFeatureStatus(GetFeatureStatus(LastResponse));
            }
        }

        /// <summary>
        /// The tooltip node of the slot scene; null when the machine shows none.
        /// </summary>
        protected virtual ControlNode GetTooltip()
        {
            return MachineEnvironment.SlotScene.FindById<ControlNode>("tooltip");
        }

        protected override void OnMakeRequest()
        {
            _puzzleTooltip?.PostStateMachineEvent("default");
        }

        protected override void OnInitToIdle(Monosyne.Events.Event e)
        {
            _puzzleTooltip?.PostStateMachineEvent("show");
        }

        /// <summary>
        /// Locks the panel: the map cannot be opened and the status shows whether the feature was active.
        /// </summary>
        protected void PanelLock(SpinResponse response)
        {
            _isLocked = true;
            _progressPanel.EnableTouch(false);
            SetFeatureStatus(GetFeatureStatus(response).IsActiveState()
                ? PuzzleProgressFeatureStatus.LockedActive
                : PuzzleProgressFeatureStatus.LockedInactive);
        }

        protected void UnlockPanel(SpinResponse response)
        {
            _isLocked = false;
            _progressPanel.EnableTouch(true);
            SetFeatureStatus(GetFeatureStatus(response));
        }

        private void OnFreeSpinsEntering(SpinResponse current, SpinResponse previous)
        {
            PanelLock(current);
        }

        private void OnEndOfFreeSpinsEntering(SpinResponse current, SpinResponse previous)
        {
            UnlockPanel(current);
        }

        private PuzzleProgressFeatureStatus GetFeatureStatus(SpinResponse response)
        {
            var progressiveState = response.ProgressiveStates?.FirstOrDefault(x => x.id == ProgressId);
            return progressiveState == null || !progressiveState.active
                ? PuzzleProgressFeatureStatus.NotAllowed
                : _featureActivationManager.GetStatus();
        }

        private void SetFeatureStatus(PuzzleProgressFeatureStatus status)
        {
            _progressPanel.ActivateFeature(status);
            _progressPanel.EnableFeatureActivation(status.IsActiveState());
        }
    }
}
