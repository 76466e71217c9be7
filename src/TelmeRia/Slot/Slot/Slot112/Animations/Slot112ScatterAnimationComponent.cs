/*
 * Builds the scatter win animation and the reel stop for this multi-engine slot. The scatter line
 * action gets the configured scatter icon indexes, the regular spin config and the regular win and
 * start-spin sounds, and it is followed by disabling the anim engine. The stop plan matches the
 * regular spin component's plan: one Slot112SlotStopAction per engine, each built from that
 * engine's sub view reels and configs, combined by MultiEngineUtils into a parallel action with
 * anticipation.
 */
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using ReelsEngine;
using System;
using System.Collections.Generic;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot112.Animations
{
	internal class Slot112ScatterAnimationComponent : MultiEngineScatterAnimationComponent
	{
		private readonly Slot112AnimReelEngineComponent _animReelEngineComponent;

		public Slot112ScatterAnimationComponent(Slot112AnimReelEngineComponent animReelEngineComponent)
		{
			_animReelEngineComponent = animReelEngineComponent;
		}

		protected override AbstractIntervalAction BuildScatterLineAnimation(SpinResponse response)
		{
			// Turns the configured scatter icon descriptions into their icon indexes, in the same
			// order.
			List<int> icons = MachineEnvironment.SlotParams.ScatterIcons.Select((IconDescr icon) => icon.IconIndex).ToList();
			ScatterLineAction item = new ScatterLineAction(MachineEnvironment.ReelEngine, response.ViewReels, response.WinLines, MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject, GetRegularSpinConfig(), "repeated", GetRegularSoundModel().GetWinSound(), GetRegularSoundModel().GetStartSpinSound(), icons);
			// The anim engine is disabled after the scatter animation, and this plan has no step
			// that enables it.
			return new SeriesAction(item, _animReelEngineComponent.DisableAnimEngine);
		}

		protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
		{
			// For engine index i, the spin config is resolved from the current slot state and that
			// engine's game config.
			Func<int, AbstractIntervalAction> action = (int i) => new Slot112SlotStopAction(_reelEngines[i], _responseHolder.SubViewReels[i], MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]), _gameConfigs[i].AnticipationConfig, GetRegularSoundModel(), MachineEnvironment.AnticipatorActivator[i]);
			return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(_reelEngines, _gameConfigs, action);
		}
	}
}
