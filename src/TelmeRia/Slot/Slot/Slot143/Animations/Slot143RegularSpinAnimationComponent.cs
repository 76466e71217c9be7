/*
 * Builds the line and stop animations for regular and automatic spins across all reel engines.
 * Each engine gets its own expandable-wild line action, and these run in parallel. Stopping first
 * hands the stop response to the shared landing animators, then builds one stop action per engine
 * and runs them in series with anticipation.
 */
using System.Collections.Generic;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.ExpandableWilds;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.SlotCommon.Slot94;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot143.Animations
{
	/// <summary>
	/// Regular and automatic spin animations with expanding wilds. Engines stop one after another.
	/// </summary>
	internal class Slot143RegularSpinAnimationComponent : MultiEngineRegularSpinAnimationComponent
	{
		/// <summary>
		/// One instance is handed to every engine's line action.
		/// </summary>
		private readonly ExpandableWildOperations _wildOperations;
		/// <summary>
		/// The same list goes to ProcessResponse and to every engine's stop action.
		/// </summary>
		private readonly IList<ILandingAnimator> _landingAnimators;

		public Slot143RegularSpinAnimationComponent(ExpandableWildOperations wildOperations,
			IList<ILandingAnimator> landingAnimators)
		{
			_wildOperations = wildOperations;
			_landingAnimators = landingAnimators;
		}

		/// <summary>
		/// Each engine index i gets its own view reels, win lines, line model and wild, bonus and
		/// scatter index lists, together with the "repeated" string.
		/// </summary>
		protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
		{
			return MultiEngineUtils.CreateAllEnginesParallelAction(_reelEngines, i =>
				new Slot143RegularSpinExpandableWildLineAction(_reelEngines[i], _responseHolder.SubViewReels[i], 
					_responseHolder.SubWinLines[i], _slotParams.MultiLineModels[i], _linesRenderObjects[i], 
					MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]), "repeated",
					_multiWildsIndexes[i], _multiBonusIndexes[i], _multiScattersIndexes[i], 
					soundModelFactory.GetWinSound(), _slotParams.WildEnumerator, _wildAnimationActivators[i], 
					_wildOperations));
		}

		/// <summary>
		/// Auto spins take the engine's FreeSpinConfig instead of the config chosen from the slot
		/// state, and pass only the wild indexes.
		/// </summary>
		protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(SpinResponse r, IReelSoundModel soundModelFactory)
		{
			return MultiEngineUtils.CreateAllEnginesParallelAction(_reelEngines, i =>
				new Slot143AutoSpinExpandableWildLineAction(_reelEngines[i], _responseHolder.SubViewReels[i], 
					_responseHolder.SubWinLines[i], _slotParams.MultiLineModels[i], _linesRenderObjects[i], 
					_gameConfigs[i].FreeSpinConfig, _multiWildsIndexes[i], soundModelFactory.GetWinSound(),
					_slotParams.WildEnumerator, _wildAnimationActivators[i], _wildOperations));
		}

		protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse r)
		{
			// This runs before any stop action is built, so the animators already hold the stop
			// response.
			BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
			// The sound model comes from GetRegularSoundModel, not from a parameter.
			return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs,
					i => new Slot143SlotStopAction(i, _reelEngines[i], _responseHolder.SubViewReels[i],
						MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]), _gameConfigs[i].AnticipationConfig,
						GetRegularSoundModel(), MachineEnvironment.AnticipatorActivator[i], _landingAnimators, true));
		}
	}
}
