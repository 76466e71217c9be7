/*
 * Drives the sticky-icon overlay during respins. OnMakeRequest records sticky indexes and position
 * states and starts building overlay animation models in the background; Run, called as a runner
 * component, awaits that task and plays the animations through a single ActionLauncher. When the
 * previous response had a respin count of zero, only a delayed landing plays and Start is sent. On
 * later respins, the landing and transformation models are animated and then deleted, and any
 * newly added update icons first raise a feature popup and one extra effect. On the last respin,
 * End and IconsTransformationFinishedEvent are sent and the shared state is reset; OnRestoreGame
 * rebuilds the overlay once when a game resumes mid-respin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.Slot199;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Events.RespinEvents;
using TelmeRia.Slot.Slot.Slot199;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.Slot.Slot199.Controllers;
using TelmeRia.Slot.Slot.Slot199.Models;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using ReelsEngine;
using XLog;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot199.Components
{
	internal class Slot199OverlayIconsAnimationComponent : SlotComponent, IRunnerComponent
	{
		private static readonly Logger Log = LogManager.Default.GetLogger(nameof(Slot199OverlayIconsAnimationComponent));

		/// <summary>
		/// Delay passed to GetIconsLandingActionWithDelay for the landing that opens a respin
		/// round.
		/// </summary>
		private const int TransitionAnimationDelay = 300;

		private readonly ReSpinsActivityEngineDetector _reSpinsActivityEngineDetector;
		private readonly Slot199IconsAnimationController _iconsAnimationController;
		private readonly Slot199IconsTransitionController _transitionController;
		private readonly IStickyIconsStateProvider _stickyIconsStateProvider;
		private readonly ITransformablePositionsProvider _positionsProvider;
		private readonly IconPositionsStateProvider _iconPositionsStateProvider;
		private readonly Slot199ReSpinsConfig _reSpinsConfig;

		/// <summary>
		/// Compares sticky icons when checking _updateIcons, so an icon already handled in this
		/// round is not reported as new again.
		/// </summary>
		private readonly OverlayIconsAnimationComparer _overlayIconsAnimationComparer = new OverlayIconsAnimationComparer();
		/// <summary>
		/// Every update icon already handled in the current respin round; only
		/// ResetComponentsSettings clears it.
		/// </summary>
		private readonly IList<IconIndex> _updateIcons = new List<IconIndex>();
		private readonly int _regularEngineIndex;
		private readonly int _animationStopDelay;

		private IIconsController _iconsController;
		private ActionLauncher _actionLauncher;
		/// <summary>
		/// Starts as a completed task holding an empty model, so Run can await it even if
		/// OnMakeRequest never replaced it.
		/// </summary>
		private Task<OverlayIconsAnimationModel> _overlayModelsTask = Task.FromResult(new OverlayIconsAnimationModel());
		private CancellationToken _cancellationToken;

		public Slot199OverlayIconsAnimationComponent(Slot199Config baseConfig,
													 Slot199IconsTransitionController transitionController,
													 ReSpinsActivityEngineDetector reSpinsActivityEngineDetector,
													 Slot199IconsAnimationController iconsAnimationController,
													 Slot199StickyIconsStateProvider stickyIconsStateProvider,
													 ITransformablePositionsProvider positionsProvider,
													 IconPositionsStateProvider iconPositionsStateProvider)
		{
			_regularEngineIndex = baseConfig.RegularEngineIndex;
			_iconsAnimationController = iconsAnimationController;
			_stickyIconsStateProvider = stickyIconsStateProvider;
			_reSpinsConfig = baseConfig.ReSpins;
			_animationStopDelay = baseConfig.AfterAnimationDelay;

			_transitionController = transitionController;
			_reSpinsActivityEngineDetector = reSpinsActivityEngineDetector;
			_positionsProvider = positionsProvider;
			_iconPositionsStateProvider = iconPositionsStateProvider;
		}

		public override void Subscribe()
		{
			base.Subscribe();

			// OnRestoreGame unsubscribes itself on its first call, so the restore runs once per
			// subscription.
			GameStateMachine.InitGame.Entered += OnRestoreGame;
			GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequest;
		}

		public override void Unsubscribe()
		{
			// Guarded because GameStateMachine may be null by the time Unsubscribe runs.
			if (GameStateMachine != null)
			{
				GameStateMachine.InitGame.Entered -= OnRestoreGame;
				GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequest;				
			}

			base.Unsubscribe();
		}

		public override void Initialize()
		{
			base.Initialize();

			// A direct cast, so an environment that is not multi-engine throws here; the component
			// needs the multi-reel engines and the slot scene.
			var multiEngineMachineEnvironment = (MultiEngineMachineEnvironment) MachineEnvironment;

			var iconsAdditionalHolder =
				multiEngineMachineEnvironment.SlotScene.FindById<ContainerNode>("icons_additional_holder");

			var reelEngines = multiEngineMachineEnvironment.MultiReelEngines.ReelEngines;

			var iconsBuilder = new IconsBuilder(MachineEnvironment.ResourceFactory);

			// The regular engine's reel config sets both the positions provider layout and the
			// symbol size of the overlay icons.
			var baseConfig = reelEngines[_regularEngineIndex].ReelConfig;
			
			// Uses the environment's cancellation source, whose token is also copied below and
			// checked between the steps in Run.
			_actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse, MachineEnvironment.CancellationTokenSource);
			_positionsProvider.Initialize(baseConfig);
			
			_iconsController = new Slot199IconsController(_positionsProvider, iconsBuilder);
			
			_iconsController.Initialize(iconsAdditionalHolder, baseConfig.SymbolSize);

			_cancellationToken = MachineEnvironment.CancellationTokenSource.Token;
		}

		public override void Deinitialize()
		{
			ResetComponentsSettings();
			
			_actionLauncher?.Dispose();

			base.Deinitialize();
		}

		/// <summary>
		/// async void: the awaiter's reference count is what makes the state machine wait. Outside
		/// respins, state is reset and AddRef is never called, so nothing waits.
		/// </summary>
		public async void Run(Awaiter<bool> awaiter)
		{
			if (!_reSpinsActivityEngineDetector.IsFirstReSpin(CurrentResponse, PreviousResponse) &&
				!_reSpinsActivityEngineDetector.IsActive(CurrentResponse.ViewReels, CurrentResponse, PreviousResponse))
			{
				ResetComponentsSettings();
				return;
			}

			awaiter.AddRef();

			// Sticky state is refreshed from the current response again here, so UpdateStickyIcons
			// reflects this spin when the new update icons are worked out.
			_stickyIconsStateProvider.Update(CurrentResponse.FromStickyIndexes());
			var updateStickyIcons = _stickyIconsStateProvider.UpdateStickyIcons;

			var newColorScheme = _transitionController.CurrentIconsId;
			var previousColorScheme = _transitionController.PreviousIconsId;

			var isLastReSpin = _reSpinsActivityEngineDetector.IsLastReSpin(CurrentResponse, PreviousResponse);
			
			try
			{
				// Models started by OnMakeRequest; if no request replaced the task, this is the
				// empty default.
				var iconsModels = await _overlayModelsTask;

				// Opening landing: the reels are cleared and only the delayed landing animation
				// plays, followed by Start.
				if (PreviousResponse.ReSpinCount == 0 && !_cancellationToken.IsCancellationRequested)
				{
					MachineEnvironment.EventAggregator.SendMessage<ReSpinIconStartLandingEvent>();
					MachineEnvironment.EventAggregator.SendMessage<ClearReSpinsReelsEvent>();
					
					var iconsLandingAction =
						_iconsAnimationController.GetIconsLandingActionWithDelay(iconsModels.TransformationModels, newColorScheme,
																				 TransitionAnimationDelay);
					await _actionLauncher.StartActionAsync(iconsLandingAction);
					
					MachineEnvironment.EventAggregator.SendMessage<Start>();
				}
				else if(!_cancellationToken.IsCancellationRequested)
				{
					var deleteModels =
						_iconsController.GetModelsToDelete(iconsModels.TransformationModels);

					var landingModelsToDelete = _iconsController.GetLandingModelsToDelete(iconsModels.LandingModels);

					// Also records the icons in _updateIcons, so the next spin does not treat them
					// as new.
					var addedUpdateIcons = UpdateIconsIndexes(updateStickyIcons);

					var colorScheme = newColorScheme;

					// When the colour update icon was just added, the landing keeps the previous
					// colour scheme; GetUpdateIconsAction then shows the icons in the new scheme.
					if (addedUpdateIcons.Contains(_reSpinsConfig.UpdateIconColorId))
					{
						colorScheme = previousColorScheme;
					}
						
					var animationAllIconsLandingAction = 
						_iconsAnimationController.GetAllIconsLandingAction(iconsModels.LandingModels,
																		   _iconPositionsStateProvider.PositionStates,
																		   addedUpdateIcons,
																		   colorScheme, _reSpinsConfig.AdditionalLineIndex);
					// Deletion of the stale landing models runs in parallel with the landing
					// animation.
					var deleteLandingModels = new FuncIntervalAction(() =>
					{
						_iconsController.DeleteIconsModels(landingModelsToDelete);
					}, true);
						
					var copiedIconsLandingActionWithDelete =
						new ParallelInterval(animationAllIconsLandingAction, deleteLandingModels);

					var transformationIconsAction = 
						_iconsAnimationController.GetIconsTransformationAction(iconsModels.TransformationModels, newColorScheme);
						
					var deleteTransformationModels = new FuncIntervalAction(() =>
					{
						_iconsController.DeleteIconsModels(deleteModels);
					}, true);
						
					var clearReelsAction = new FuncIntervalAction(() =>
					{
						MachineEnvironment.EventAggregator.SendMessage<ClearReSpinsReelsEvent>();
					}, true);
						
					// Clearing the respin reels, the transformation animation and the deletion of
					// replaced models all run together as the last step.
					var transformationIconsActionWithDelete = 
						new ParallelInterval(clearReelsAction, transformationIconsAction, deleteTransformationModels);
					
					// Order: landing, then the update step, which waits for any feature popup or
					// wheel before its action is even built, then the transformations.
					await _actionLauncher.StartActionAsync(copiedIconsLandingActionWithDelete);

					var updateIconsAction = await GetUpdateIconsAction(addedUpdateIcons, iconsModels.LandingModels, newColorScheme);
					
					await _actionLauncher.StartActionAsync(updateIconsAction);

					await _actionLauncher.StartActionAsync(transformationIconsActionWithDelete);

					if (isLastReSpin && !_cancellationToken.IsCancellationRequested)
					{
						// The extra pause runs only on the last respin, before End is sent.
						await _actionLauncher.StartActionAsync(new DelayAction(_animationStopDelay));
					}
				}
			}
			catch (Exception exception)
			{
				// State is reset and the awaiter released before rethrowing, so the waiting state
				// machine is not left blocked.
				ResetComponentsSettings();
				
				Log.Error("Slot199OverlayIconsAnimationComponent update flow error", exception);
				awaiter.Release();
				throw;
			}

			// Also reached when cancellation skipped the animations, so End is still sent and the
			// state still cleared on the last respin.
			if (isLastReSpin)
			{
				MachineEnvironment.EventAggregator.SendMessage(new End {WinAmount = CurrentResponse.WinAmount});
				MachineEnvironment.EventAggregator.SendMessage<IconsTransformationFinishedEvent>();
				
				ResetComponentsSettings();
				
				_iconPositionsStateProvider.Reset();
			}
			
			awaiter.Release();
		}

		private void OnMakeRequest(SpinResponse current, SpinResponse previous)
		{
			var stickyIndexes = current.FromStickyIndexes();

			_stickyIconsStateProvider.Update(stickyIndexes);
			
			// No sticky indexes: the positions are reset and _overlayModelsTask keeps whatever
			// task it last held.
			if (stickyIndexes.Count == 0)
			{
				_iconPositionsStateProvider.Reset();
				
				return;
			}
			
			var isFirstReSpin = _reSpinsActivityEngineDetector.IsActive(current.ViewReels, current, previous);
			// The position states must be updated before the model build, which reads
			// PositionStates.
			_iconPositionsStateProvider.Update(stickyIndexes, CurrentResponse.ViewReels.Count);
			
			// Not awaited here; Run awaits the task later. Restore passes true in this argument
			// where this call passes false.
			_overlayModelsTask = _iconsController.GetIconsAnimationModelAsync(_iconPositionsStateProvider.PositionStates, _cancellationToken, false, isFirstReSpin);
		}
		
		private async void OnRestoreGame()
		{
			GameStateMachine.InitGame.Entered -= OnRestoreGame;
			
			var stickyIndexes = CurrentResponse.FromStickyIndexes();
			
			_stickyIconsStateProvider.Update(stickyIndexes);

			// Restores only when respins remain and at least one sticky icon exists.
			if (CurrentResponse.ReSpinCount <= 0 || stickyIndexes.Count == 0)
			{
				return;
			}
			
			// Marks the update icons already on the board as seen, so the next Run does not replay
			// their popup or effect.
			UpdateIconsIndexes(_stickyIconsStateProvider.UpdateStickyIcons);

			try
			{
				_iconPositionsStateProvider.Update(stickyIndexes, CurrentResponse.ViewReels.Count);
				
				// Keeps the positions whose State is at least UpdateIconLineId; for example, with
				// UpdateIconLineId 5, states 5, 6 and higher get landing models.
				var updateStatesDictionary = _iconPositionsStateProvider.PositionStates
																		.Where(pair => pair.Value.State >= _reSpinsConfig.UpdateIconLineId)
																		.ToDictionary(pair => pair.Key, pair => pair.Value);
				
				var iconsModels = await _iconsController.GetIconsAnimationModelAsync(_iconPositionsStateProvider.PositionStates, _cancellationToken, true);
				var landingModels = _iconsController.GetLandingModels(updateStatesDictionary, _cancellationToken);
				
				var iconsModelsToDisplay = new List<OverlayIconModel>();
				iconsModelsToDisplay.AddRange(landingModels);
				// Landing models come first, then the transformation models, and all are shown
				// through one recovery action.
				iconsModelsToDisplay.AddRange(iconsModels.TransformationModels);
				
				var recoveryAction = _iconsAnimationController.GetIconsRecoveryAction(iconsModelsToDisplay, _iconPositionsStateProvider.PositionStates);
				await _actionLauncher.StartActionAsync(recoveryAction);
			}
			catch (Exception exception)
			{
				Log.Info("Restore icons failed", exception);
				throw;
			}
		}

		/// <summary>
		/// Only the first added icon gets the feature popup, and the method waits until that popup
		/// releases its awaiter. Then one effect is chosen in priority order: colour, then
		/// additional line, then wheel. For example, added icons of [line, wheel] play only the
		/// additional-line landing.
		/// </summary>
		private async Task<AbstractIntervalAction> GetUpdateIconsAction(IList<int> addedUpdateIcons, IList<OverlayIconModel> landingIconModels,
																int colorScheme)
		{
			var updateColorIconId = _reSpinsConfig.UpdateIconColorId;
			var updateLineAmountIconId = _reSpinsConfig.UpdateIconLineId;
			var updateWheelIconId = _reSpinsConfig.WheelIconId;
			var additionalLineIndex = _reSpinsConfig.AdditionalLineIndex;

			if (addedUpdateIcons.Count > 0)
			{
				var awaiter = new Awaiter();
				awaiter.AddRef();

				MachineEnvironment.EventAggregator.SendMessage<MagicAppliedEvent>();

				MachineEnvironment.EventAggregator.SendMessage(new ShowReSpinFeaturePopupEvent(awaiter, addedUpdateIcons.First()));

				await awaiter.Task;
			}

			if (addedUpdateIcons.Contains(updateColorIconId))
			{
				MachineEnvironment.EventAggregator.SendMessage<ChangeBackgroundColorEvent>();

				return _iconsAnimationController.GetIconAppearAction(_iconsController.GetShowedModels(), colorScheme);
			}

			if (addedUpdateIcons.Contains(updateLineAmountIconId))
			{
				MachineEnvironment.EventAggregator.SendMessage(new AdditionalLineReceivedEvent());

				// Only landing models on lines at or beyond AdditionalLineIndex play this landing.
				var additionalModels = landingIconModels
									  .Select(m => m)
									  .Where(m => m.PositionModel.Line >= additionalLineIndex).ToList();			
				return _iconsAnimationController.GetAdditionalIconsLandingAction(additionalModels, colorScheme);
			}

			if (addedUpdateIcons.Contains(updateWheelIconId))
			{
				// The wheel is awaited through the event's task and no overlay animation follows.
				var awaiter = new BonusWheelStartAwaitEvent();
				MachineEnvironment.EventAggregator.SendMessage(awaiter);

				await awaiter.Task;

				return new EmptyIntervalAction();
			}

			return new EmptyIntervalAction();
		}

		/// <summary>
		/// Returns only the icons not seen before in this round, as drawable indexes. A duplicate
		/// within the same input list is skipped too, because the first copy has already been added
		/// to _updateIcons.
		/// </summary>
		private IList<int> UpdateIconsIndexes(IList<IconIndex> icons)
		{
			var addedIconsIndexes = new List<int>();

			foreach (var stickyIcon in icons)
			{
				if (_updateIcons.Contains(stickyIcon, _overlayIconsAnimationComparer))
				{
					continue;
				}

				_updateIcons.Add(stickyIcon);
				addedIconsIndexes.Add(stickyIcon.DrawableIndex);
			}
			
			return addedIconsIndexes;
		}

		/// <summary>
		/// Clears everything tied to one respin round: seen update icons, sticky and position
		/// state, and the created overlay icon models.
		/// </summary>
		private void ResetComponentsSettings()
		{
			_updateIcons.Clear();
			_stickyIconsStateProvider.Reset();
			_iconPositionsStateProvider.Reset();
			_iconsController.ResetCreatedIconsModels();
		}
	}
}
