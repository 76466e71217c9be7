/*
 * Drives the feature-bet indicator and its bet selection popup across game states. Entering init
 * or a request activates the bet panel and the indicator for regular play, or deactivates the
 * panel when the response carries free spins. Reaching the end of free spins or leaving a bonus
 * re-enables the indicator. On the first init entry the popup opens by itself unless the start,
 * scatter or bonus condition holds; otherwise it opens when the indicator is pressed. The entry
 * picked in the popup becomes the bet manager's FeatureBetId.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot249.FeatureBet;
using TelmeRia.Slot.Slot.Slot273.FeatureBet;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.API.Model.Machine.Features;
using Slots.Common.StagesBase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
namespace TelmeRia.Slot.Slot.Slot283.FeatureBet
{
	internal class Slot283FeatureBetComponent : FeatureBetComponent<Slot249FeatureBetIndicator>
	{
		private readonly SlotUiControlFactory _factory;

		private readonly ISlotSceneProvider _slotSceneProvider;

		private readonly IStageHolder _stageHolder;

		private readonly IResponseProvider<SpinResponse> _responseProvider;

		private readonly IGameStateMachine<SpinResponse> _stateMachine;

		private readonly Slot273FeatureBetPanelController _panelController;

		/// <summary>
		/// Set in Initialize and read by the handlers wired in Subscribe, so Initialize must run
		/// before those events fire.
		/// </summary>
		private ICondition<SpinResponse> _scatterGameCondition;

		private ICondition _bonusGameCondition;

		private Slot273FeatureBetPopup _popup;

		/// <summary>
		/// Keeps a second popup from opening while one is shown or still being created.
		/// </summary>
		private bool _isPopupOpened;

		private void OnBonusExited()
		{
			EnableIndicator();
		}

		public Slot283FeatureBetComponent(IConditionProvider conditionProvider, SlotUiControlFactory factory, ISlotSceneProvider slotSceneProvider, IStageHolder stageHolder, IResponseProvider<SpinResponse> responseProvider, IGameStateMachine<SpinResponse> stateMachine, Slot273FeatureBetPanelController panelController)
			: base(conditionProvider)
		{
			_factory = factory;
			_slotSceneProvider = slotSceneProvider;
			_stageHolder = stageHolder;
			_responseProvider = responseProvider;
			_stateMachine = stateMachine;
			_panelController = panelController;
		}

		public override void Initialize()
		{
			base.Initialize();
			_scatterGameCondition = _conditionProvider.GetGenericCondition<SpinResponse>("IsScatter");
			_bonusGameCondition = _conditionProvider.GetCondition<IResponseCondition<SpinResponse>>("IsBonus").WrapWithProvider(_responseProvider);
		}

		public override void Subscribe()
		{
			base.Subscribe();
			_stateMachine.GetInitGame().Entered += OnInitialize;
			// The same handler serves init and every request, so the panel state is rechecked
			// against each new response.
			_stateMachine.GetInitGame().ParamedEntering += OnInitEntering;
			_stateMachine.GetMakeRequest().ParamedEntering += OnInitEntering;
			_stateMachine.GetEndOfFreeSpins().Entered += OnRegularStateEntered;
			_stateMachine.GetBonus().Exited += OnBonusExited;
		}

		public override void Unsubscribe()
		{
			_stateMachine.GetInitGame().Entered -= OnInitialize;
			_stateMachine.GetInitGame().ParamedEntering -= OnInitEntering;
			_stateMachine.GetMakeRequest().ParamedEntering -= OnInitEntering;
			_stateMachine.GetEndOfFreeSpins().Entered -= OnRegularStateEntered;
			_stateMachine.GetBonus().Exited -= OnBonusExited;
			base.Unsubscribe();
		}

		private void OnInitialize()
		{
			// Unhooks itself so that the automatic popup appears only on the first init entry; the
			// later removal in Unsubscribe does nothing for a delegate already gone.
			_stateMachine.GetInitGame().Entered -= OnInitialize;
			if (!OnStartCondition.IsSatisfied() && !_scatterGameCondition.IsSatisfied(_responseProvider.Current) && !_bonusGameCondition.IsSatisfied())
			{
				OnIndicatorPressed();
			}
		}

		protected override void StopEntered()
		{
			// Re-enables the indicator after a regular spin stops, but not when that spin produced
			// a scatter.
			if (RegularSpinCondition.IsSatisfied() && !_scatterGameCondition.IsSatisfied(_responseProvider.Current))
			{
				EnableIndicator();
			}
		}

		protected override async void OnIndicatorPressed()
		{
			// With CancellationToken.None, cancellation can only come from inside the popup flow,
			// such as ThrowCanceledIfNull; it is caught so the flag below is still reset.
			CancellationToken token = CancellationToken.None;
			if (!_isPopupOpened)
			{
				_isPopupOpened = true;
				try
				{
					await ShowBetSelectionPopupAsync(token);
				}
				catch (OperationCanceledException)
				{
				}
				_isPopupOpened = false;
			}
		}

		private void OnInitEntering(SpinResponse current, SpinResponse previous)
		{
			// Any free spins in the response mean free spins play, during which the bet panel is
			// hidden.
			if (current.FreeSpins.Count > 0)
			{
				OnFreeSpinsStateEntered();
			}
			else
			{
				OnRegularStateEntered();
			}
		}

		private void OnRegularStateEntered()
		{
			_panelController.Activate();
			EnableIndicator();
		}

		private void OnFreeSpinsStateEntered()
		{
			_panelController.Deactivate();
		}

		protected override Slot249FeatureBetIndicator CreateFeatureBetIndicator()
		{
			AbstractNode parent = _slotSceneProvider.SlotScene.FindById<AbstractNode>("feature_bet_indicator");
			AbstractButtonNode switcher = parent.FindById<AbstractButtonNode>("fb_btn");
			return new Slot249FeatureBetIndicator(parent, switcher, null);
		}

		private async Task ShowBetSelectionPopupAsync(CancellationToken token)
		{
			_popup = await _factory.CreateAndInitializeAsync<Slot283FeatureBetPopup>(token);
			_popup.ThrowCanceledIfNull();
			// Items are ordered by how many reels each carries and multiplied by FeatureValue for
			// display, so popup positions follow reel count, and FeatureBetId is used as a
			// position in this order.
			List<long> featureBetValues = BetManager.FeatureBetValues.OrderBy((FeatureBetMultiplierItem i) => i.Reels.Count).Select((FeatureBetMultiplierItem i) => i.BetValue * BetManager.FeatureValue)
				.ToList();
			_popup.SetFeatureBetValues(featureBetValues);
			_popup.SetSelectedValue(BetManager.FeatureBetId);
			// Subscribed on each new popup; OnFeatureSelected unsubscribes on the first selection,
			// so each popup reports at most one choice.
			_popup.Selected += OnFeatureSelected;
			await _stageHolder.CurrentStage.Screen.ShowPopupV3Async(_popup, token);
		}

		private void OnFeatureSelected(int id)
		{
			_popup.Selected -= OnFeatureSelected;
			BetManager.FeatureBetId = id;
		}
	}
}
