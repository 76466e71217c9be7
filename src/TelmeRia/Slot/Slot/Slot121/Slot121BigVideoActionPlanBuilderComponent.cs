/*
 * Replaces Slot121's action plan builder with a big video one. ProcessEnvironment finds the big
 * video holder node and builds a big video activator from the reel engine's symbol size. It also
 * builds a super stack detector over the reel grid, keyed on the wild icon indices. Both are
 * handed, together with the environment's line, activator and state machine parts, to
 * BigVideoActionPlanBuilder.
 */
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Common.SuperStack;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;
using System.Linq;
using static TelmeRia.Slot.Slot.Slot121.Slot121Constants;
using BigVideoActivator = TelmeRia.Slot.SlotCommon.BigVideo.BigVideoActivator;
using BigVideoActivatorView = TelmeRia.Slot.SlotCommon.BigVideo.BigVideoActivatorView;

namespace TelmeRia.Slot.Slot.Slot121
{
	internal class Slot121BigVideoActionPlanBuilderComponent : BigVideoActionPlanBuilderComponent
	{
		public override void ProcessEnvironment()
		{
			// The BigVideoHolder id names the scene node that the activator view is given.
			_bigVideoHolder = _slotScene.FindById<ContainerNode>(BigVideoHolder);
			ReelEngine reelEngine = MachineEnvironment.ReelEngine;
			BigVideoActivator bigVideoActivator = new BigVideoActivator(reelEngine, new BigVideoActivatorView(reelEngine.InternalConfig.SymbolSize, _context, _bigVideoHolder));
			// The detector gets a fixed 3 by 3 size, a grid of ReelCount by LineCount from the
			// graphics params, and only the indices of the wild icons.
			ViewReelsSuperStackDetector superStackDetector = new ViewReelsSuperStackDetector(new Size(3, 3), new Size(_graphicsSlotParams.ReelCount, _graphicsSlotParams.LineCount), _graphicsSlotParams.WildIcons.Select((ReelsEngine.IconDescr i) => i.IconIndex).ToArray());
			MachineEnvironment.AbstractActionPlanBuilder = new BigVideoActionPlanBuilder(MachineEnvironment.ReelEngine, MachineEnvironment.LineModel, 
				MachineEnvironment.LineRenderObject, MachineEnvironment.AnimationName, MachineEnvironment.AnticipatorActivator, MachineEnvironment.WildActivator, 
				MachineEnvironment.FeatureActivator, _graphicsSlotParams.WildIcons, _graphicsSlotParams.WildEnumerator, 
				MachineEnvironment.GetGameStateMachine<IGameStateMachine<SpinResponse>>(), MachineEnvironment.IconModel, bigVideoActivator, superStackDetector);
		}
	}
}
