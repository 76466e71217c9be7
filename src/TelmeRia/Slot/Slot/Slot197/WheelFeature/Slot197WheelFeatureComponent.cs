/*
 * Runs the wheel random feature. It builds a Slot197WheelFeaturePanel and maps each wheel prize to
 * the configured item whose feature type the prize-state helper picks. On each request it shifts
 * the panel only when the previous response had no respins and no free spins. Around free spins,
 * it hides the first panel prize on game init with free spins and when the start-free-spins popup
 * closes. A ResponseUpdated message stores the refreshed response. At free-spins end it fetches
 * state, waits for the message's awaiter, and rebuilds the panel. Subscribe registers it for these
 * events and Unsubscribe removes them.
 */
namespace TelmeRia.Slot.Slot.Slot197.WheelFeature
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Components;
    using Components.CommonInterfaces;
    using Components.RandomFeature.Holder;
    using Core;
    using Core.BaseGame.GameStateMachine.States;
    using Core.EventArgs;
    using FreeSpins = Core.EventArgs.FreeSpins;
    using Core.RE;
    using Core.ReelNetAPI;
    using ReelNetAPI;
    using Shared.Slot.ReelNetAPI;
    using Slots.Common;
    using Slots.Common.StagesBase;
    using PrizeType = Slots.Common.API.Model.Machine.PrizeType;
    using Components.RandomFeature;
    using Components.RandomFeature.Panel;
    using RandomfeatureType = Slots.Common.API.Model.Machine.RandomFeatureType;
    using Monosyne.Ext;
    using Events.SoundEvents;

    internal class Slot197WheelFeatureComponent : RandomFeatureComponent<IWheelFeatureItem>,
        IListener<StartFreeSpinsClose>,
        IListener<Slot197Events.ResponseUpdated>,
        IListener<FreeSpins.End>
    {
        private readonly IStateRequestHelper _requestHelper;
        private readonly IPrizeStateHelper _stateHelper;
        /// <summary>
        /// This is the latest response taken from ResponseUpdated or from free-spins end. It stays
        /// null until one of them arrives, and the panel is reset from it when the free-spins popup
        /// closes.
        /// </summary>
        private SpinResponse _response;

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so a shift is allowed with no previous response, or
        /// when the previous one had zero respins and zero free spins. For example, ReSpinCount 0
        /// with FreeSpins.Count 3 gives false.
        /// </summary>
        protected override bool IsShiftAllowed => PreviousResponse == null 
                || PreviousResponse.ReSpinCount == 0 && PreviousResponse.FreeSpins.Count == 0;

        public Slot197WheelFeatureComponent(
            RandomFeatureConfig<IWheelFeatureItem> config,
            IRandomFeatureDetector<IWheelFeatureItem> detector,
            IStateController<IWheelFeatureItem> stateController,
            IRandomFeatureHolderFactory<IWheelFeatureItem> holderFactory,
            IStateRequestHelper requestHelper,
            IPrizeStateHelper stateHelper,
            IStageHolder stageHolder)
            : base(config, detector, stateController, holderFactory, stageHolder)
        {
            _requestHelper = requestHelper;
            _stateHelper = stateHelper;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.ParamedEntered += OnInitGame;
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            // Teardown runs in reverse order of Subscribe. The state machine is null-checked
            // before it is unhooked.
            MachineEnvironment.EventAggregator.RemoveListener(this);
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntered -= OnInitGame;
            }

            base.Unsubscribe();
        }

        private void OnInitGame(SpinResponse current, SpinResponse previous)
        {
            // When the game starts inside free spins, the first prize is hidden right away.
            if (current.FreeSpins.Count > 0)
            {
                HideFirstPrize();
            }
        }

        private void OnFreeSpinsPopupClosed()
        {
            // The panel is rebuilt only if a response was stored, but the first prize is hidden in
            // either case.
            if (_response != null)
            {
                ResetPanel(_response);
            }

            HideFirstPrize();
        }

        private async Task<SpinResponse> GetStateAsync()
        {
            var response = await _requestHelper.GetStateAsync();
            // Features are copied only when both the current and the fetched response carry
            // them.
            if (CurrentResponse?.Features != null && response?.Features != null)
            {
                CurrentResponse.Features = response.Features.ToList();
            }

            // The result is CurrentResponse itself, which may be null, with no fallback to the
            // restart-game response.
            return CurrentResponse;
        }
        
        protected override IRandomFeatureIconSubstitutor<IWheelFeatureItem> GetIconSubstitutor()
        {
            return new NullRandomFeatureIconSubstitutor<IWheelFeatureItem>();
        }

        protected override IList<IWheelFeatureItem> GetFeatureList(SpinResponse response)
        {
            return response.GetWheelFeature()
                .Select(InitialFeatureData)
                .ToList();
        }

        private IWheelFeatureItem InitialFeatureData(Slots.Common.API.Model.Machine.WheelPrize prize)
        {
            // Each prize is matched to the first config feature of its type, so prizes of the same
            // type share one item. LINQ First throws if no config feature has that type.
            return _featureConfig.Features.First(f => f.FeatureType == _stateHelper.GetFeatureTypeForWheelPrize(prize));
        }

        protected override IList<IWheelFeatureItem> GetIncomingFeatures()
        {
            // The incoming items for a shift are the first EverySpinTurnoverCount entries of the
            // current set.
            return
                _stateController.CurrentSet.Take(_featureConfig.EverySpinTurnoverCount).ToList();
        }

        protected override IList<IWheelFeatureItem> GetVisibleFeatures()
        {
            return _stateController.CurrentSet;
        }

        protected override IRandomFeaturePanel<IWheelFeatureItem> CreatePanel()
        {
            return new Slot197WheelFeaturePanel(
                MachineEnvironment,
                _actionLauncher,
                _featureConfig,
                _holderFactory,
                delayBeforeNewPrize: 500,
                _stateHelper);
        }

        protected override Task SubstituteIconsAsync(
            RandomFeatureTriggerInfo<IWheelFeatureItem> info,
            IRandomFeatureHolder<IWheelFeatureItem> holder)
        {
            // Icons are never substituted for this feature, and an already completed task is
            // returned.
            return Task.FromResult(0);
        }

        private void HideFirstPrize()
        {
            // ItemsStartIndex marks the first item in the queue, and that item's scene object is
            // sent to its "default" state.
            var startIndex = _panel.FeatureQueue.ItemsStartIndex;
            _panel.FeatureQueue.Items[startIndex].SceneObject
                .PostStateMachineEvent("default");
        }

        private void ResetPanel(SpinResponse response)
        {
            // The order matters: the state controller is reset, refilled from the response, and
            // only then is the panel re-initialized with the resulting visible set.
            _stateController.Reset();
            UpdateFeatures(response);
            _panel.Initialize(GetVisibleFeatures());
        }      

        protected override void OnMakeRequest(SpinResponse current, SpinResponse previous)
        {
            if (current == null)
            {
                return;
            }

            // Feature detection below runs on every request, even when the panel shift is skipped.
            if (IsShiftAllowed)
            {
                UpdateFeatures(current);
                _panelShiftTask = _panel.ShiftAsync(GetIncomingFeatures());
            }

            _currentSpinFeatureResults
                .AddRange(_featureDetector.DetectFeatures(current));
        }

        /// <summary>
        /// The fetched response is stored before waiting on the message's awaiter, so a popup close
        /// in between can already reset the panel from it. Cancellation during either await is
        /// swallowed.
        /// </summary>
        public async void Handle(FreeSpins.End message)
        {
            try
            {
                _response = await GetStateAsync();
                await message.Awaiter.Task;
                ResetPanel(_response);
            }
            catch (OperationCanceledException)
            {
            }
        }

        public void Handle(StartFreeSpinsClose message)
        {
            OnFreeSpinsPopupClosed();
        }

        public void Handle(Slot197Events.ResponseUpdated message)
        {
            // This only records the response. The panel is rebuilt later, when the
            // start-free-spins popup closes.
            _response = message.Response;
        }
    }
}
