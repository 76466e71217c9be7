/*
 * Free-spin animation component for the multi-engine slot. Initialize collects the wild icon
 * indexes and makes the scatter-to-free-spins transition a zero-length action. Win animations run
 * one expandable-wild line action per reel engine in parallel. Stop animations run one stop action
 * per engine with anticipation, all sharing the landing animators. Initialize must run before any
 * win animation is created, because the wild index list is filled there.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.ExpandableWilds;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot143.Animations
{
	internal class Slot143FreeSpinAnimationComponent : MultiEngineFreeSpinAnimationComponent
	{
		private readonly ExpandableWildOperations _wildOperations;
		private readonly IList<ILandingAnimator> _landingAnimators;
		private List<int> _wildsIconsIndexes;

		public Slot143FreeSpinAnimationComponent(ExpandableWildOperations wildOperations, IList<ILandingAnimator> landingAnimators)
		{
			_wildOperations = wildOperations;
			_landingAnimators = landingAnimators;
		}

		public override void Initialize()
		{
			base.Initialize();
			_wildsIconsIndexes = MachineEnvironment.SlotParams.WildIcons.Select(icon => icon.IconIndex).ToList();
			GameStateMachine.ScatterToFreeSpin.SetLazyAnimation<SpinResponse>(GetFreeSpinsDelayAnimation);
		}

		/// <summary>
		/// A zero-length action, so entering free spins from a scatter adds no delay.
		/// </summary>
		private AbstractIntervalAction GetFreeSpinsDelayAnimation(SpinResponse current, SpinResponse previous) => new EmptyIntervalAction(0);

		protected override AbstractIntervalAction CreateFreeSpinAnimation(SpinResponse response)
		{
			// Engine i gets its own sub view reels, sub win lines, line model, line renderer, spin
			// config and wild activator. Every engine shares the wild index list, the free-spin
			// win sound and the wild operations.
			return MultiEngineUtils.CreateAllEnginesParallelAction(_reelEngines, i =>
				new Slot143FreeSpinExpandableWildLineAction(_reelEngines[i], _responseHolder.SubViewReels[i], 
					_responseHolder.SubWinLines[i], _slotParams.MultiLineModels[i], _linesRenderObjects[i], 
					MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]), _wildsIconsIndexes,
					MachineEnvironment.FreeSpinSoundModel.GetWinSound(), _slotParams.WildEnumerator, 
					_wildAnimationActivators[i], _wildOperations));
		}

		protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
		{
			// The landing animators are processed against the stop state first. The same list is
			// then passed to every engine's stop action, which is built with the free-spin config
			// and the flag set to true.
			BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
			return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(_reelEngines, 
				_gameConfigs, i =>
					new Slot143SlotStopAction(i, _reelEngines[i], _responseHolder.SubViewReels[i],
						_gameConfigs[i].FreeSpinConfig, _gameConfigs[i].AnticipationConfig, soundModel, 
						MachineEnvironment.AnticipatorActivator[i], _landingAnimators, true));
		}
	}
}
