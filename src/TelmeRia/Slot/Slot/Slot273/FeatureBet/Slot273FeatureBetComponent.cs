/*
 * Keeps this slot's feature-bet controls and jackpot panel in step with the selected feature bet.
 * Initialize finds the jackpot nodes and lights as many as the current bet id maps to. Game state
 * machine handlers then do three jobs: open the bet popup once at game start, re-enable the
 * indicator after bonus or stop in regular, non-scatter play, and switch the bet panel on or off
 * depending on pending free spins. A popup selection writes the new id to BetManager and redraws
 * the jackpot panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Jackpot;
using static TelmeRia.Shared.Utils;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot249.FeatureBet;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.API.Model.Machine.Features;
using Slots.Common.StagesBase;
using Unit = Monosyne.Unit;

namespace TelmeRia.Slot.Slot.Slot273.FeatureBet
{
    internal class Slot273FeatureBetComponent : FeatureBetComponent<Slot249FeatureBetIndicator>
    {
        private readonly IStageHolder _stageHolder;
        /// <summary>
        /// Filled in Initialize in the order of the configured JackpotNodeIDs. UpdateJackpotPanel
        /// lights a leading run of this list, so that order decides which jackpots stay lit.
        /// </summary>
        private readonly IList<AbstractNode> _jackpotNodes = new List<AbstractNode>();

        private readonly SlotUiControlFactory _factory;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private readonly Slot273FeatureBetPanelController _panelController;
        private readonly IProgressController _progressController;
        private readonly ISlot273JackpotPanelConfig _config;

        /// <summary>
        /// Resolved in Initialize; the state machine handlers read both conditions, so Initialize
        /// must run before those events fire.
        /// </summary>
        private ICondition<SpinResponse> _scatterGameCondition;
        private ICondition _bonusGameCondition;

        /// <summary>
        /// Holds the most recently created popup so OnFeatureSelected can detach from it.
        /// </summary>
        private Slot273FeatureBetPopup _popup;

        /// <summary>
        /// False until the first popup is built, so only later popups are preselected to the
        /// current FeatureBetId.
        /// </summary>
        private bool _isOnceOpened;

        public Slot273FeatureBetComponent(
            IConditionProvider conditionProvider, 
            SlotUiControlFactory factory, 
            ISlotSceneProvider slotSceneProvider, 
            IStageHolder stageHolder, 
            IResponseProvider<SpinResponse> responseProvider,
            IGameStateMachine<SpinResponse> stateMachine,
            Slot273FeatureBetPanelController panelController,
            IProgressController progressController,
            ISlot273JackpotPanelConfig config)
            : base(conditionProvider)
        {
            _factory = factory;
            _stageHolder = stageHolder;

            _stateMachine = stateMachine;
            _panelController = panelController;
            _progressController = progressController;
            _slotSceneProvider = slotSceneProvider;
            _responseProvider = responseProvider;
            _config = config;
        }

        public override void Initialize()
        {
            base.Initialize();
            _scatterGameCondition = _conditionProvider.GetGenericCondition<SpinResponse>("IsScatter");
            _bonusGameCondition = _conditionProvider.GetCondition<ICondition>("IsBonus");
            // Every configured ID is searched under the "jackpot" scene node, so those IDs must
            // name nodes inside it.
            var jackpotRoot = _slotSceneProvider.SlotScene.FindById<AbstractNode>("jackpot");
            foreach (var nodeId in _config.JackpotNodeIDs)
            {
                _jackpotNodes.Add(jackpotRoot.FindById<AbstractNode>(nodeId));
            }

            // Syncs the jackpot panel with the stored feature bet before any popup is shown.
            UpdateJackpotPanel(BetManager.FeatureBetId);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // OnInitialize removes itself on first call, so it runs once per subscription.
            _stateMachine.GetInitGame().Entered += OnInitialize;
            _stateMachine.GetBonus().Exited += UpdateEnablingIndicator; 
            _stateMachine.GetBonusRecovery().Exited += UpdateEnablingIndicator; 
            // Game init and every request both pass through OnInitEntering, so the bet panel is
            // re-checked at start and before each spin.
            _stateMachine.GetInitGame().ParamedEntering += OnInitEntering;
            _stateMachine.GetMakeRequest().ParamedEntering += OnInitEntering;
            _stateMachine.GetEndOfFreeSpins().Entered += OnRegularStateEntered;
            _stateMachine.GetBonusToRegularSpin().Triggered += OnBonusToRegularSpin;
        }

        public override void Unsubscribe()
        {
            _stateMachine.GetInitGame().Entered -= OnInitialize;
            _stateMachine.GetBonus().Exited -= UpdateEnablingIndicator; 
            _stateMachine.GetBonusRecovery().Exited -= UpdateEnablingIndicator; 
            _stateMachine.GetInitGame().ParamedEntering -= OnInitEntering;
            _stateMachine.GetMakeRequest().ParamedEntering -= OnInitEntering;
            _stateMachine.GetEndOfFreeSpins().Entered -= OnRegularStateEntered;
            _stateMachine.GetBonusToRegularSpin().Triggered -= OnBonusToRegularSpin;
            base.Unsubscribe();
        }

        private void OnInitialize()
        {
            _stateMachine.GetInitGame().Entered -= OnInitialize;
            // The popup opens automatically only when OnStartCondition fails and the current
            // response is neither a scatter nor a bonus game.
            if (!OnStartCondition.IsSatisfied())
            {
                if (!_scatterGameCondition.IsSatisfied(_responseProvider.Current) && !_bonusGameCondition.IsSatisfied())
                {
                    OnIndicatorPressed();
                }
            }
        }

        private void OnBonusToRegularSpin(Monosyne.Events.Event e)
        {
            // Same rule as StopEntered and UpdateEnablingIndicator: re-enable only in regular
            // spins whose current response is not a scatter game.
            if (RegularSpinCondition.IsSatisfied() && !_scatterGameCondition.IsSatisfied(_responseProvider.Current))
            {
                EnableIndicator();
            }
        }

        protected override void StopEntered()
        {
            if (RegularSpinCondition.IsSatisfied() && !_scatterGameCondition.IsSatisfied(_responseProvider.Current))
            {
                EnableIndicator();
            }
        }

        private void UpdateEnablingIndicator()
        {
            if (RegularSpinCondition.IsSatisfied() && !_scatterGameCondition.IsSatisfied(_responseProvider.Current))
            {
                EnableIndicator();
            }
        }

        protected override async void OnIndicatorPressed()
        {
            // With no cancellable token, OperationCanceledException can only come from creating or
            // showing the popup. It is swallowed, and the progress update is then skipped.
            var token = CancellationToken.None;
            try
            {
                await ShowBetSelectionPopupAsync(token); 
                _progressController.UpdateProgress();      
            }
            catch (OperationCanceledException)
            {
                //ignore cancellation
            }
        }

        private void OnInitEntering(SpinResponse current, SpinResponse previous)
        {
            // Any pending free spins deactivate the bet panel; an empty list activates it. For
            // example, a response carrying 3 free spins leads to Deactivate.
            if (current.FreeSpins.Count > 0)
            {
                OnFreeSpinsStateEntered();
                return;
            }
            
            OnRegularStateEntered();
        }

        private void OnRegularStateEntered()
        {
            _panelController.Activate();
        }

        private void OnFreeSpinsStateEntered()
        {
            _panelController.Deactivate();
        }

        protected override Slot249FeatureBetIndicator CreateFeatureBetIndicator()
        {
            var parentRoot = _slotSceneProvider.SlotScene.FindById<AbstractNode>("feature_bet_indicator");
            var button = parentRoot.FindById<AbstractButtonNode>("fb_btn");

            // The indicator wraps the "feature_bet_indicator" node and its "fb_btn" button; the
            // third argument is passed as null.
            return new Slot249FeatureBetIndicator(parentRoot, button, null);
        }

        private async Task ShowBetSelectionPopupAsync(CancellationToken token)
        {
            _popup = await _factory.CreateAndInitializeAsync<Slot273FeatureBetPopup>(token);
            ThrowCanceledIfNull(_popup);

            // Values are ordered by ascending reel count and scaled by FeatureValue. For example,
            // BetValue 2 with FeatureValue 50 shows as 100.
            var featureBetValues =  BetManager.FeatureBetValues
                .OrderBy(i => i.Reels.Count)
                .Select(i => i.BetValue * BetManager.FeatureValue)
                .ToList();
            _popup.SetFeatureBetValues(featureBetValues);

            if (_isOnceOpened)
            {
                _popup.SetSelectedValue(BetManager.FeatureBetId);
            }
            
            // Set after the check, so the very first popup keeps its own default selection.
            _isOnceOpened = true;

            // OnFeatureSelected detaches itself, so each popup reports at most one selection.
            _popup.Selected += OnFeatureSelected;

            await _stageHolder.CurrentStage.Screen.ShowPopupV3Async(_popup, token);
        }

        private void OnFeatureSelected(int id)
        {
            _popup.Selected -= OnFeatureSelected;
            BetManager.FeatureBetId = id;
            UpdateJackpotPanel(id);
        }

        /// <summary>
        /// Dims every jackpot node, then returns the first count nodes to "default". For example,
        /// with 4 nodes and a map value of 2, nodes 0 and 1 are lit and nodes 2 and 3 stay dimmed.
        /// The count must not exceed the number of nodes.
        /// </summary>
        private void UpdateJackpotPanel(int id)
        {
            int count;
            foreach (var jackpNode in _jackpotNodes)
            {
                jackpNode.PostStateMachineEvent("dimmed");
            }

            count = _config.JackpotPanelMap[id];

            for (var i = 0; i < count; i++)
            {
                _jackpotNodes[i].PostStateMachineEvent("default");
            }
        }
    }
}
