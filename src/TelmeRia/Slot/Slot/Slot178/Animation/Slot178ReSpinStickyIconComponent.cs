/*
 * Shows the sticky-icon layers for a multi-engine slot's respin feature, drawn over the reels.
 * Initialize creates three icon layers: a static layer under the holder node for engine 0, and an
 * animation layer and an idle-animation layer under the holder for the anim engine. The respin
 * state machine's MakeRequest and InitGame events, the respin reel's stop event, and public calls
 * made from elsewhere fill and clear these layers. _stuckIcons records which positions are already
 * stuck, so later calls animate only new positions. Animations are built as interval actions and
 * run on one ActionLauncher, which is paused while the game scene is inactive.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelEngineInfra;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Common;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.Slot.Slot178.Denomination;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot178.Animation
{
	internal class Slot178ReSpinStickyIconComponent : MultiEngineStickyIconComponent
	{
		/// <summary>
		/// Positions stuck in the current respin round. TryStickIconsAsync removes these with
		/// Except, so each position plays its win animation once until UnStickIcons clears the
		/// list.
		/// </summary>
		private readonly List<IconIndex> _stuckIcons = new List<IconIndex>(); 

		/// <summary>
		/// These state names are rebuilt on every read, so they follow the current
		/// DenominationPanel.LastDenomination.
		/// </summary>
		private string JumpRespinStateName => $"{GetPrefixAnimation()}";
		private string IdleStateName => $"{GetPrefixAnimation()}_idle";
		private string WinRespinStateName => $"{GetPrefixAnimation()}_win";
		private string TriggerRespinStateName => $"{GetPrefixAnimation()}_trigger";
		
		/// <summary>
		/// This engine's ReelStoped event drives the idle landing animations. Engine 0 is used as
		/// the regular engine for icon models and positions.
		/// </summary>
		private const int StartRespinReelIndex = 1;
		/// <summary>
		/// These values are added to each layer's existing DrawOrder; the idle layer gets the
		/// larger offset.
		/// </summary>
		private const int AnimationHolderDrawOder = 5;
		private const int IdleAnimHolderDrawOder = 10;

		protected readonly Slot178DenominationPanelComponent DenominationPanel;
		private readonly IActivityReSpinDetector _activityReSpinDetector;
		private readonly Slot178SoundComponent _soundComponent;
        private readonly int _animEngineIndex;
		/// <summary>
		/// Added to a drawable index to get the id of its animated duplicate icon. For example,
		/// icon 7 with an interval of 100 is drawn as id 107.
		/// </summary>
		private readonly int _duplicateIconIndexInterval;
		protected ActionLauncher ActionLauncher;

		private IRespinsStateMachine<SpinResponse> _stateMachine;
		
		private IReelsIconsObject _stickyIconsScene;
		private IReelsIconsObject _stickyAnimationIconsScene;
		private IReelsIconsObject _stickyIdleAnimationIconsScene;
		private ReelEngine _regularReelEngine;
		private ReelEngine _respinReelEngine;

		public Slot178ReSpinStickyIconComponent(
			IActivityReSpinDetector activityReSpinDetector,
			Slot178DenominationPanelComponent denominationPanel,
			Slot178SoundComponent soundComponent,
			int animEngineIndex,
			int duplicateIconIndexInterval,
			params int[] staticEngineIndexes)
			: base(staticEngineIndexes)
		{
			_activityReSpinDetector = activityReSpinDetector;
			DenominationPanel = denominationPanel;
			_soundComponent = soundComponent;
            _animEngineIndex = animEngineIndex;
			_duplicateIconIndexInterval = duplicateIconIndexInterval;
		}

		/// <summary>
		/// Also caches the machine in _stateMachine, which Subscribe, Unsubscribe and
		/// StickIconsOnGameStart read.
		/// </summary>
		protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
		{
			return _stateMachine = MachineEnvironment.GetGameStateMachine<IRespinsStateMachine<SpinResponse>>();
		}

		public override void Initialize()
		{
			base.Initialize();

			// Runs on the game's frame pulse. OnActiveChanged pauses it whenever the game scene
			// becomes inactive.
			ActionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse);
			_regularReelEngine = GetReelEngine(0);
			_respinReelEngine = GetReelEngine(StartRespinReelIndex);
			ContainerNode slotNode = MachineEnvironment.SlotScene;

			// Holder name format taken from the last MultiSlotParams entry. It is formatted with
			// engine index 0 and with _animEngineIndex to find the two parent nodes.
			string prefix = MultiEnviroment.MultiSlotParams.Params.Last().ResourceConvention.AnimIconHolderName;

			_stickyIconsScene = ReelsIconsFactory.CreateReelIcons(MachineEnvironment.Game);

			_stickyIdleAnimationIconsScene = ReelsIconsFactory.CreateReelIcons(MachineEnvironment.Game);
			_stickyIdleAnimationIconsScene.GameComponent.DrawOrder += IdleAnimHolderDrawOder;

			_stickyAnimationIconsScene = ReelsIconsFactory.CreateReelIcons(MachineEnvironment.Game);
			_stickyAnimationIconsScene.GameComponent.DrawOrder += AnimationHolderDrawOder;

			GameComponent iconsNode = slotNode.BfSearch<GameComponent>(string.Format(prefix, 0));
			GameComponent respinNode = slotNode.BfSearch<GameComponent>(string.Format(prefix, _animEngineIndex));
			iconsNode.AddChild(_stickyIconsScene.GameComponent);
			respinNode.AddChild(_stickyAnimationIconsScene.GameComponent);
            respinNode.AddChild(_stickyIdleAnimationIconsScene.GameComponent);

			MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;

			// Hooked here rather than in Subscribe. Deinitialize null-checks the engine because
			// Initialize may not have run.
			_respinReelEngine.ReelStoped += OnRespinReelStopped;
		}

		public override void Deinitialize()
		{
			if (_respinReelEngine != null)
            {
				_respinReelEngine.ReelStoped -= OnRespinReelStopped;
            }

			MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;
			base.Deinitialize();
		}

		public override void Subscribe()
		{
			base.Subscribe();
			// Clears the idle layer before each spin request. When InitGame exits, the sticky
			// icons are rebuilt from the restored response.
			_stateMachine.MakeRequest.Entering += OnMakeRequest;
            _stateMachine.InitGame.Exited += InitGameOnExited;
		}

		public override void Unsubscribe()
		{
            if (_stateMachine != null)
            {
				_stateMachine.MakeRequest.Entering -= OnMakeRequest;
				_stateMachine.InitGame.Exited -= InitGameOnExited;
			}

			base.Unsubscribe();
		}

		public override void Dispose()
		{
			// Uses the launcher created in Initialize, so Initialize must run before Dispose.
			ActionLauncher.Dispose();
		    
			base.Dispose();
		}

		private void OnActiveChanged(GameComponent pulser)
		{
			ActionLauncher.Pause = !pulser.Active;
		}

		private void OnMakeRequest()
		{
			// Clears the idle layer and turns it off before the next spin starts.
			_stickyIdleAnimationIconsScene.DrawableIcons.Clear();
			
			_stickyIdleAnimationIconsScene.GameComponent.Active = false;
			_stickyIdleAnimationIconsScene.GameComponent.Visible = false;
		}

		private void OnRespinReelStopped(int reelIndex)
		{
			SetNewIconsToIdleRespinState(reelIndex);
		}

		/// <summary>
		/// Handles one stopped reel. For each row it adds the interval to get the duplicate id and
		/// keeps only ids in MightyAnimCashIds. It skips rows already stuck and icons the model
		/// lacks. The landing sound plays once per reel, and only if at least one icon was added.
		/// </summary>
		private void SetNewIconsToIdleRespinState(int reelIndex)
		{
			_stickyIdleAnimationIconsScene.GameComponent.Hidden = false;
			string stateName = IdleStateName;
			// ViewReels is indexed by reel, then by line.
			List<int> column = GameStateMachine.Stop.CurrentResponse.ViewReels[reelIndex];
			var soundSet = false;

			for (int lineIndex = 0; lineIndex < column.Count; lineIndex++)
            {
				var iconIndexes = column[lineIndex] + _duplicateIconIndexInterval;
				if(!Slot178Constants.MightyAnimCashIds.Contains(iconIndexes))
				{
					continue;
                }

				var isIconVisible = _stuckIcons.Any(i => i.Line == lineIndex && i.Reel == reelIndex);
				if (isIconVisible) continue;

				GameComponent icon = _regularReelEngine.IconModel.Icon(iconIndexes, true);
				
				if (icon == null) continue;

				soundSet = true;
				var position = PositionInReels(_regularReelEngine, reelIndex, lineIndex);

				var stickyIcon = new IconsInfo { Icon = icon, Id = iconIndexes, Position = position };
				// The first child holds the animation state machine. The idle event is posted only
				// when that state is not already active, so a running loop is not restarted.
				GameComponent animComp = icon.GetChildren().FirstOrDefault();
				if (animComp.GetActiveStateId() != stateName)
				{
					animComp.PostStateMachineEvent(stateName);
				}
				   
                _stickyIdleAnimationIconsScene.DrawableIcons.Add(stickyIcon);
			}

			if(soundSet)
			_soundComponent.PlaySound(Slot178SoundType.MightyCashLanding);
		}

		private void InitGameOnExited()
		{
			StickIconsOnGameStart();
		}

		/// <summary>
		/// Runs only if the respin detector finds the InitGame response active. InitGameOnExited
		/// discards the returned task.
		/// </summary>
		protected virtual Task StickIconsOnGameStart()
		{
			if (!_activityReSpinDetector.IsActive(null, _stateMachine.InitGame.CurrentResponse, null))
			{
				return Task.CompletedTask;
			}

			IList<IconIndex> stickyIcons = GetStickyIcons(CurrentResponse);
			return TryStickIconsAsync(stickyIcons);
		}

		protected virtual IList<IconIndex> GetStickyIcons(SpinResponse spinResponse)
		{
			return spinResponse.FromStickyIndexes();
		}

		private string GetPrefixAnimation()
		{
			// For example, LastDenomination 2 gives "pot_4", so the idle state becomes
			// "pot_4_idle".
			int denomination = 6 - DenominationPanel.LastDenomination;

			return $"pot_{denomination}";
		}

		/// <summary>
		/// Continues only when every id in the view reels is a mighty cash id. Every cell is then
		/// added to _stuckIcons and animated, without checking for positions already stuck.
		/// </summary>
		public async Task SaveAllMightyCashIcons()
		{
			SpinResponse response = GameStateMachine.Stop.CurrentResponse;

			if (!response.ViewReels.SelectMany(i => i).All(i => Slot178Constants.MightyCashIds.Contains(i)))
			{
				return;
			}

			_stuckIcons.AddRange(GetStickedIcons(response.ViewReels));

			await StickNewIconsAsync(_regularReelEngine, _stickyIconsScene, _stickyAnimationIconsScene, _stuckIcons.ToArray(), ActionLauncher);
		}

		/// <summary>
		/// The detector compares the current and previous Stop responses. Old idle icons are
		/// cleared before new ones are stuck.
		/// </summary>
		public virtual async Task StickIconsAsync()
		{
			SpinResponse prevResponse = GameStateMachine.Stop.PreviousResponse;
			SpinResponse response = GameStateMachine.Stop.CurrentResponse;
			
			if (!_activityReSpinDetector.IsActive(null, response, prevResponse))
			{
				return;
			}

			ClearOldIdleStickyIcons();
			
			IList<IconIndex> stickyIcons = GetStickyIcons(CurrentResponse);
			
			await TryStickIconsAsync(stickyIcons);
		}

		private void ClearOldIdleStickyIcons()
		{
			_stickyIdleAnimationIconsScene.DrawableIcons.Clear();
		}

		private async Task TryStickIconsAsync(IEnumerable<IconIndex> iconsToStick)
		{
			// Drops positions already stuck and those with drawable index 28, then returns early
			// when nothing new is left.
			var stickyIcons = iconsToStick?.Except(_stuckIcons)
				.Where(x => x.DrawableIndex != 28)
				.ToArray();
			if (stickyIcons != null && !stickyIcons.Any())
			{
				return;
			}
			
			// New positions are recorded before the animation runs, so a repeated call during
			// playback skips them.
			_stuckIcons.AddRange(stickyIcons);

			await StickNewIconsAsync(_regularReelEngine, _stickyIconsScene, _stickyAnimationIconsScene, stickyIcons, ActionLauncher);
		}
		
		/// <summary>
		/// For each new icon, the animated duplicate goes on the animation layer and the static
		/// icon goes on the static layer, both at the same position. The static icon is set to
		/// idle. Every duplicate plays its win state and then restarts. Jackpot icons also run
		/// their text action. All of these run in parallel together with the win sound.
		/// </summary>
		protected async Task StickNewIconsAsync(ReelEngine reelEngine, IReelsIconsObject iconsScene, IReelsIconsObject animIconsScene, IEnumerable<IconIndex> newIcons, ActionLauncher actionLauncher)
		{
			iconsScene.GameComponent.Hidden = false;
			animIconsScene.GameComponent.Hidden = false;
			
			var parallelActions = new List<AbstractIntervalAction>();
			foreach (var iconIndex in newIcons)
			{
				int iconId = iconIndex.DrawableIndex + _duplicateIconIndexInterval;
				GameComponent duplicateIcon = reelEngine.IconModel.Icon(iconId, true);
				
				Vector2D position = PositionInReels(reelEngine, iconIndex.Reel, iconIndex.Line);
				var animIconsInfo = new IconsInfo { Icon = duplicateIcon, Id = iconId, Position = position };
				animIconsScene.DrawableIcons.Add(animIconsInfo);
				
				GameComponent staticIcon = reelEngine.IconModel.Icon(iconIndex.DrawableIndex, true);
				var icon = new IconsInfo { Icon = staticIcon, Id = iconIndex.DrawableIndex, Position = position };
				iconsScene.DrawableIcons.Add(icon);
				
				// Index 0 requires the icon to have at least one child.
				staticIcon.GetChildren()[0].PostStateMachineEvent(IdleStateName);

				if (Slot178Constants.JackpotIconIds.Contains(iconIndex.DrawableIndex))
				{
					parallelActions.Add(SetTextToJackpotIcon(iconIndex.DrawableIndex, duplicateIcon));
				}
				
				parallelActions.Add(new SequenceInterval(
					(duplicateIcon.GetChildren()[0]).PostStateMachineEventAndWait(WinRespinStateName, 0f),
					new FuncIntervalAction(() =>
					{
						duplicateIcon.GetChildren()[0].RestartStateMachineExt();
					})
				));
			}

			parallelActions.Add(new FuncIntervalAction(() =>
			{
				_soundComponent.PlaySound(Slot178SoundType.MightyCashWin);
			}));

			await actionLauncher.StartActionAsync(new ParallelInterval(parallelActions));
			
			// After the animations finish, only the static layer keeps showing the stuck icons.
			animIconsScene.DrawableIcons.Clear();
		}
		
		/// <summary>
		/// Returns early when nothing is stuck and leaves the layers untouched. Otherwise it
		/// empties and disables both layers, stops the anim engine's animations and removes its
		/// sticky entities.
		/// </summary>
		public virtual void UnStickIcons()
		{
			if (!_stuckIcons.Any())
			{
				return;
			}
			
			_stickyAnimationIconsScene.DrawableIcons.Clear();
			_stickyAnimationIconsScene.GameComponent.Active = false;
			_stickyAnimationIconsScene.GameComponent.Visible = false;

			_stickyIconsScene.DrawableIcons.Clear();
			_stickyIconsScene.GameComponent.Visible = false;
			_stickyIconsScene.GameComponent.Active = false;

			ReelEngine reelEngine = GetReelEngine(_animEngineIndex);
			reelEngine.StopAllAnimations();
			reelEngine.EntitiesEngine.RemoveAllStickyIconEntities();

			_stuckIcons.Clear();
		}

		private Vector2D PositionInReels(ReelEngine reelEngine, int reelIndex, int lineIndex)
		{
            return new Vector2D(reelEngine.ReelConfig.SymbolSize.X * (reelIndex), reelEngine.ReelConfig.SymbolSize.Y * lineIndex);
        }
		
		public AbstractIntervalAction AnimateSingleIcon(IconIndex iconIndex)
		{
			// Uses the regular engine and the shared animation layer.
			return AnimateSingleIcon(_regularReelEngine, _stickyAnimationIconsScene, iconIndex);
		}
		
		/// <summary>
		/// Builds the sequence but does not start it; the caller runs it. The layer is cleared
		/// right away, not as a step of the sequence. The steps run in order: add the icon, play
		/// the jackpot sound and text, play the jump state and wait, run the jackpot text again,
		/// remove the icon, then restart its state machine.
		/// </summary>
		public AbstractIntervalAction AnimateSingleIcon(ReelEngine reelEngine, IReelsIconsObject animIconsScene, IconIndex iconIndex)
		{
			animIconsScene.DrawableIcons.Clear();
			List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
			animIconsScene.GameComponent.Hidden = false;

			string animationName = JumpRespinStateName;

			int iconId = iconIndex.DrawableIndex + _duplicateIconIndexInterval;
			GameComponent duplicateIcon = reelEngine.IconModel.Icon(iconId, true);
            bool isJackpotIcon = Slot178Constants.JackpotIconIds.Contains(iconIndex.DrawableIndex);

			Vector2D position = PositionInReels(reelEngine, iconIndex.Reel, iconIndex.Line);
			IconsInfo icon = new IconsInfo { Icon = duplicateIcon, Id = iconId, Position = position };
			
			actions.Add(new FuncIntervalAction(() =>
			{
				animIconsScene.DrawableIcons.Add(icon);
			}));
			
			if (isJackpotIcon)
			{
				actions.Add(new FuncIntervalAction(() =>
				{
					_soundComponent.PlaySound(Slot178Constants.JackpotIconSoundTypes[iconIndex.DrawableIndex]);
				}));
				
				actions.Add(SetTextToJackpotIcon(iconIndex.DrawableIndex, duplicateIcon));
			}

			// When duplicateIcon is null, a zero-length action keeps the sequence going.
			actions.Add(duplicateIcon?.GetChildren()[0].PostStateMachineEventAndWait(animationName, 0f) ?? new EmptyIntervalAction(0));

			if (isJackpotIcon)
			{
				actions.Add(SetTextToJackpotIcon(iconIndex.DrawableIndex, duplicateIcon));
			}
			
			actions.Add(new FuncIntervalAction(() =>
			{
				animIconsScene.DrawableIcons.Remove(icon);
			}));
		    
		    actions.Add(new FuncIntervalAction(() =>
            {
                duplicateIcon?.GetChildren().FirstOrDefault()?.RestartStateMachineExt();
            }));

            return new SequenceInterval(actions);
		}

		private static AbstractIntervalAction SetTextToJackpotIcon(int index, GameComponent jackpotIcon)
		{
			// Looks up the icon's action by the state key that JackpotIconStates maps from the
			// drawable index.
			return jackpotIcon.GetActions()[Slot178Constants.JackpotIconStates[index]];
		}

		/// <summary>
		/// Puts every mighty cash cell of the given view reels on the idle layer, using
		/// MachineEnvironment.IconModel. It then posts the idle state in a single launcher action.
		/// Because the method is async void, callers cannot await it.
		/// </summary>
		public async void SetToIdleStateAllStickyIcons(List<List<int>> currentViewReels)
		{
			_stickyIdleAnimationIconsScene.GameComponent.Hidden = false;
			string stateName = IdleStateName;
			
			var stickyIcons = GetStickedIcons(currentViewReels).Where(i => Slot178Constants.MightyCashIds.Contains(i.DrawableIndex));
			foreach (var iconIndex in stickyIcons)
			{
				GameComponent icon = MachineEnvironment.IconModel.Icon(iconIndex.DrawableIndex, true);
				_stickyIdleAnimationIconsScene.DrawableIcons.Add(new IconsInfo
				{
					Icon = icon,
					Id = iconIndex.DrawableIndex,
					Position = PositionInReels(_regularReelEngine, iconIndex.Reel, iconIndex.Line),
				});
			}
			
			var actions = new FuncIntervalAction(() =>
			{
				_stickyIdleAnimationIconsScene.DrawableIcons.ForEach(item =>
				{
					GameComponent animComp = item.Icon.GetChildren()[0];
					if (animComp.GetActiveStateId() != stateName)
					{
						animComp.PostStateMachineEvent(stateName);
					}
				});
			});
			
			await ActionLauncher.StartActionAsync(actions);
		}
		
		private static IEnumerable<IconIndex> GetStickedIcons(List<List<int>> viewReels)
		{
			// One IconIndex per cell, where the outer index is the reel and the inner index is the
			// line. For example, [[3,4],[5]] gives (0,0,3), (0,1,4) and (1,0,5).
			return viewReels.SelectMany((iconIds, reelIndex) => iconIds.Select((iconId, lineIndex) => new IconIndex(reelIndex, lineIndex, iconId, true)));
		}

		/// <summary>
		/// Puts every cell whose duplicate id is a mighty anim cash id on the animation layer. The
		/// actions then run in order: jackpot text actions, hiding the static layer while posting
		/// the trigger state to all icons, showing the static layer again, and finally waiting
		/// staticDuration.
		/// </summary>
		public Task AnimateAllIconsTogether(List<List<int>> viewReel)
		{
			_stickyAnimationIconsScene.GameComponent.Hidden = false;

			var staticDuration = 0;
			var allIconsAnimationActions = new List<AbstractIntervalAction>();
			string stateName = TriggerRespinStateName;
			
			for (int i = 0; i < viewReel.Count; i++)
			{
				for (int j = 0; j < viewReel[i].Count; j++)
				{
					var iconIndex = viewReel[i][j];
					var iconIdInternal = iconIndex + _duplicateIconIndexInterval;

					if (!Slot178Constants.MightyAnimCashIds.Contains(iconIdInternal)) continue;

					GameComponent icon = MachineEnvironment.IconModel.Icon(iconIdInternal, true);

					if (!allIconsAnimationActions.Any())
					{
						// The wait length comes from the first matching icon's trigger state,
						// truncated to an int. With no matching icons it stays 0.
						staticDuration = (int)icon.GetChildren()[0].FindStateDuration(stateName);
					}

					// The jackpot check uses the raw view-reel id, while the icon is fetched by
					// its duplicate id.
					if (Slot178Constants.JackpotIconIds.Contains(iconIndex))
					{
						allIconsAnimationActions.Add(SetTextToJackpotIcon(iconIndex, icon));
					}

					_stickyAnimationIconsScene.DrawableIcons.Add(new IconsInfo
					{
						Icon = icon,
						Id = iconIdInternal,
						Position = PositionInReels(_regularReelEngine, i, j),
					});
				}
			}

			if (_stickyAnimationIconsScene.DrawableIcons.Any())
			{
				allIconsAnimationActions.Add(new FuncIntervalAction(() =>
				{
					_stickyIconsScene.GameComponent.Visible = false;
					_stickyIconsScene.GameComponent.Active = false;
					
					_stickyAnimationIconsScene.DrawableIcons.ForEach(item =>
					{
						GameComponent animComp = item.Icon.GetChildren()[0];
						if (animComp.GetActiveStateId() != stateName)
						{
							animComp.PostStateMachineEvent(stateName);
						}
					});
				}));
			}
			
			allIconsAnimationActions.Add(new FuncIntervalAction(() =>
			{
				_stickyIconsScene.GameComponent.Active = true;
				_stickyIconsScene.GameComponent.Visible = true;
			}));
			allIconsAnimationActions.Add(new EmptyIntervalAction(staticDuration));
            
			var sequence = new SequenceInterval(allIconsAnimationActions);
			return ActionLauncher.StartActionAsync(sequence);
		}
		
		private ReelEngine GetReelEngine(int engineIndex)
		{
			// Engines are indexed by position in MultiReelEngines.
			return MultiEnviroment.MultiReelEngines.ReelEngines[engineIndex];
		}
	}
}
