/*
 * Drives regular spin animations for this multi-engine slot. The engine at position 4 is kept out
 * of the engines that rotate. Regular line animations are placed between enabling and disabling
 * the separate anim engine, while auto-spin line animations only disable it afterwards. Stopping
 * builds one Slot112SlotStopAction per engine, each with that engine's sub view reels, spin
 * config, anticipation config and anticipator. MultiEngineUtils runs them in parallel with
 * anticipation. Initialize also gives the stop-to-scatter transition a line animation that is
 * built lazily from the response current at that moment.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.Lines;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using static TelmeRia.Slot.StateMachineExtensions;
using ReelNetAPI = TelmeRia.Core.ReelNetAPI;


namespace TelmeRia.Slot.Slot.Slot112.Animations
{
	internal class Slot112RegularSpinAnimationComponent : MultiEngineRegularSpinAnimationComponent
	{
		private readonly Slot112AnimReelEngineComponent _animReelEngineComponent;

		private ReadOnlyCollection<ReelEngine> _rotationEngines;

		public Slot112RegularSpinAnimationComponent(Slot112AnimReelEngineComponent animReelEngineComponent)
		{
			_animReelEngineComponent = animReelEngineComponent;
		}

		public override void Initialize()
		{
			base.Initialize();
			// Filters by position, not by content. For engines at positions 0 to 5, the result
			// keeps 0, 1, 2, 3 and 5. With four or fewer engines, none is removed.
			_rotationEngines = new ReadOnlyCollection<ReelEngine>(_reelEngines.Where((ReelEngine t, int i) => i != 4).ToList());
			// The lambda defers reading Stop.CurrentResponse until the animation is needed, since
			// no response exists yet at Initialize.
			GameStateMachine.StopToScatter.SetLazyAnimation(() => CreateLineAnimation(GameStateMachine.Stop.CurrentResponse, GetRegularSoundModel()));
		}

		protected override ReadOnlyCollection<ReelEngine> RotationReelEngines => _rotationEngines;

		protected override AbstractIntervalAction CreateLineAnimation(Core.ReelNetAPI.SpinResponse response, IReelSoundModel soundModelFactory)
		{
			RegularSpinLineAction item = new RegularSpinLineAction(MachineEnvironment.ReelEngine, response.ViewReels, response.WinLines, MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject, GetRegularSpinConfig(), "repeated", _wildsIconsIndexes, _bonusIconsIndexes, _scatterIconsIndexes, soundModelFactory.GetWinSound());
			// The anim engine is enabled just for the length of the line action and disabled once
			// it ends.
			return new SeriesAction(_animReelEngineComponent.EnableAnimEngine, item, _animReelEngineComponent.DisableAnimEngine);
		}

		protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(Core.ReelNetAPI.SpinResponse response, IReelSoundModel soundModelFactory)
		{
			AutoSpinLineAction item = new AutoSpinLineAction(MachineEnvironment.ReelEngine, response.WinLines, MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject, MachineEnvironment.GameConfig.FreeSpinConfig, soundModelFactory.GetWinSound());
			// Unlike the regular line animation, nothing enables the anim engine here; it is only
			// disabled after the auto-spin lines.
			return new SeriesAction(item, _animReelEngineComponent.DisableAnimEngine);
		}

		
		protected override AbstractIntervalAction CreateSlotStopAction(Core.ReelNetAPI.SpinResponse response)
		{
			// Called once per engine index i. The spin config is chosen from the current slot
			// state and that engine's game config, and the view reels come from the response
			// holder's split sub view reels.
			Func<int, AbstractIntervalAction> action = (int i) => {
				ISpinConfig spinConfig = MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]);
				return new Slot112SlotStopAction(_reelEngines[i], _responseHolder.SubViewReels[i], spinConfig, _gameConfigs[i].AnticipationConfig, GetRegularSoundModel(), MachineEnvironment.AnticipatorActivator[i]);
			};
			return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(_reelEngines, _gameConfigs, action);
		}
		
	}
}
