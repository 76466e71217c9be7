/*
 * Keeps wild icons stuck on whole reels across a respin sequence. A flat icon index is turned into
 * a reel by taking it modulo the reel count. On game init with respins pending, the restored
 * indexes are stuck again and the respin panel is shown. On each stop, Run holds the awaiter while
 * it sticks new reels, blinks the win lines, shows the panel and loops the volcano borders, then
 * waits 2 s. When respins end, UnStickIcons clears the tracked reels, the entities and the
 * borders, and the game state machine resumes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Slot.Components;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Entities;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Animation.Animators.StateMachine;
using Slots.Common;
using Slots.Common.Scene;
using Slots.Common.Utils;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot175
{
	internal class Slot175StickyIconComponent: TelmeRia.Shared.Slot.StickyIcons.StickyIconComponent, IRunnerComponent
	{
		/// <summary>
		/// Reels that already have a sticky wild entity, so a reel gets at most one entity across
		/// respins.
		/// </summary>
		private readonly List<int> _transformedReels = new List<int>();
		private readonly List<Entity> _animEntities = new List<Entity>();
		/// <summary>
		/// One volcano border per reel, indexed by reel number.
		/// </summary>
		private readonly List<ControlNode> _volcanoBorders = new List<ControlNode>();
		
		private Slot175AllLinesBlinkActionGenerator _allLinesBlinkActionGenerator;
		private ActionLauncher _stickIconsActionLauncher;
		private ControlNode _reSpinPanel;
		private SoundPlayerNode _transitionToWildSound;

		#region Methds
		
		public override void Initialize() 
		{
			base.Initialize();
			
			var volcanoRoot = MachineEnvironment.SlotScene.FindById<AbstractNode>("volcano_frames");
			_reSpinPanel = MachineEnvironment.SlotScene.FindById<ControlNode>("respin_panel");
			
			var transitionToWildSound = MachineEnvironment.SoundsScene.FindById<AbstractNode>("transition_to_wild");
			_transitionToWildSound = UtilsV3.GetSound(transitionToWildSound);

			// Borders are found by ids reel_0 through reel_{n-1}, so each list index equals the
			// reel index that LandBorders uses.
			for (var i = 0; i < MachineEnvironment.ReelConfig.ReelCount; i++)
			{
				_volcanoBorders.Add(volcanoRoot.FindById<ControlNode>($"reel_{i}"));
			}

			_stickIconsActionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse);
			_allLinesBlinkActionGenerator = new Slot175AllLinesBlinkActionGenerator(
				MachineEnvironment.LineRenderObject,
				MachineEnvironment.LineModel,
				MachineEnvironment.GameConfig.FreeSpinConfig.BlinkDuration
			);
		}

		public override void Deinitialize()
		{
			_stickIconsActionLauncher?.Dispose();

			base.Deinitialize();
		}

		public override void Subscribe() 
		{
			base.Subscribe();
			GameStateMachine.InitGame.Exited += OnGameInited;
			MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
		}
		
		public override void Unsubscribe() 
		{
			if (GameStateMachine != null)
			{
				GameStateMachine.InitGame.Exited -= OnGameInited;
			}
			
			MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;
			
			base.Unsubscribe();
		}

		private void OnActiveChanged(Monosyne.Components.GameComponent pulser) 
		{
			_stickIconsActionLauncher.Pause = !pulser.Active;
		}
		
		private void OnGameInited() 
		{
			// Nothing is restored unless the init response still has respins and the spin result
			// carries restored indexes.
			if (GameStateMachine.InitGame.CurrentResponse.ReSpinCount == 0 || SpinResult?.restoredIconsIndexes == null)
			{
				return;
			}

			var reels = new List<int>();
			for (var i = 0; i < SpinResult.restoredIconsIndexes.Count; i++)
			{
				// Example: with 5 reels, restored index 12 maps to reel 12 % 5 = 2.
				reels.Add(SpinResult.restoredIconsIndexes[i] % MachineEnvironment.ReelConfig.ReelCount);
			}
			
			StickIcons(reels);
			_reSpinPanel.PostStateMachineEvent("show");
		}

		public async void Run(Awaiter<bool> awaiter)
		{
			var currentResponse = GameStateMachine.Stop.CurrentResponse;
			var previousResponse = GameStateMachine.Stop.PreviousResponse;
			
			// Neither this response nor the previous one is in a respin, so the method returns
			// without taking a ref on the awaiter and the caller does not wait.
			if (currentResponse.ReSpinCount == 0 && (previousResponse == null || previousResponse.ReSpinCount == 0))
			{
				return;
			}

			// Reached only when the previous response still had respins and this one has none.
			// Sticky state is cleared, the state machine is resumed and PopupIsClosed is sent.
			if (currentResponse.ReSpinCount == 0 && (previousResponse == null || previousResponse.ReSpinCount > 0))
			{
				UnStickIcons();
				GameStateMachine.Resume();
				MachineEnvironment.EventAggregator.SendMessage(new PopupIsClosed());
				return;
			}

			// The ref taken here holds the caller until Release runs after the border wait. The
			// early returns above never take one.
			awaiter.AddRef();

			var stickedReels = GetStickedReels(currentResponse.StickyIndexes);
			StickIcons(stickedReels);
		
			// Each await finishes only when the launcher's action ends, so the win-line blink
			// completes before the respin panel appears.
			await _stickIconsActionLauncher.StartActionAsync(
				_allLinesBlinkActionGenerator.Create(currentResponse.WinLines));

			_reSpinPanel.PostStateMachineEvent("show");

			// The sticked reels' borders are set looping, then a 2000 ms pause runs before the
			// awaiter is released.
			await _stickIconsActionLauncher.StartActionAsync(new SequenceInterval(
				new FuncIntervalAction(() => LandBorders(stickedReels)), new EmptyIntervalAction(2000)
				));

			awaiter.Release();
		}

		private List<int> GetStickedReels(List<int> StickyIndexes) 
		{
			return StickyIndexes.Select(t => t % MachineEnvironment.ReelConfig.ReelCount).ToList();
		}

		private void StickIcons(List<int> reels)
		{
			for (var i = 0; i < reels.Count; i++)
			{
				// A reel that is already sticky gets no new entity, but every tracked entity, old
				// or new, restarts its "anticipation" animation below.
				if (_transformedReels.Contains(reels[i]))
				{
					continue;
				}
				
				_transformedReels.Add(reels[i]);
				_animEntities.Add(MachineEnvironment.ReelEngine.CreateStickyWildIconEntity(reels[i]));
			}
			
			foreach (var entity in _animEntities)
			{
				MachineEnvironment.ReelEngine.StartAnimation(entity, "anticipation");
			}
			
			// Stopping before Play restarts the sound if it is still playing.
			_transitionToWildSound.Stop();
			_transitionToWildSound.Play();
		}

		private void LandBorders(List<int> reels)
		{
			foreach (var reelIndex in reels)
			{
				_volcanoBorders[reelIndex].PostStateMachineEvent("loop");
			}
		}
		
		/// <summary>
		/// Clears both tracking lists and removes every sticky entity from the engine, skipping
		/// that step when the engine or its entity engine is null. Then every border is set back to
		/// "static".
		/// </summary>
		private void UnStickIcons() 
		{
			_animEntities.Clear();
			_transformedReels.Clear();
			
			MachineEnvironment.ReelEngine?.EntitiesEngine?.RemoveAllStickyIconEntities();
			
			foreach (var border in _volcanoBorders)
			{
				border.PostStateMachineEvent("static");
			}
		}
		
		/// <summary>
		/// Sticky entities and looping borders are cleared before the base unload runs.
		/// </summary>
		public override void Unload(TelmeRia.Slot.SlotCommon.LoadContext context)
		{
			UnStickIcons();
			
			base.Unload(context);
		}
		#endregion
	}
}
