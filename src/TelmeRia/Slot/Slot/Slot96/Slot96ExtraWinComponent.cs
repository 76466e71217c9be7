/*
 * Drives a blink animation on the slot scene according to the size of the last win. Load stores
 * the scene and Initialize finds the node named "blink" by breadth-first search, so Load must come
 * before Initialize. Run checks the mega-win and big-win component messages before the response's
 * win amount to pick the state, then posts the default pattern followed by the state's name. An
 * Accelerate event posts only the default pattern.
 */
using TelmeRia.Core;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot96
{
	internal class Slot96ExtraWinComponent : EnvironmentComponent, IRunnerComponent, IListener<Accelerate>
	{
		private const string DEFAULT_PATTERN = "default";

		private GameComponent _slotScene;

		private ControlNode _blinkAnimation;

		public override void Load(LoadContext context)
		{
			_slotScene = context.Scene;
		}

		public override void Initialize()
		{
			_blinkAnimation = _slotScene.BfSearch<ControlNode>("blink");
		}

		public override void Subscribe()
		{
			base.MachineEnvironment.EventAggregator.AddListener(this);
		}

		public override void Unsubscribe()
		{
			base.MachineEnvironment.EventAggregator.RemoveListener(this);
		}

		public void Run(Awaiter<bool> awaiter)
		{
			Slot96WinState slot96WinState = Slot96WinState.None;
			if (CommunicationComponentsManager.GetMessage("MegaWinComponent") != null)
			{
				slot96WinState = Slot96WinState.Mega;
			}
			else if (CommunicationComponentsManager.GetMessage("BigWinComponent") != null)
			{
				slot96WinState = Slot96WinState.Big;
			}
			else if (GameStateMachine.Stop.CurrentResponse.WinAmount > 0)
			{
				slot96WinState = Slot96WinState.Small;
			}
			// Nothing is posted while the state is still the enum's zero value.
			if (slot96WinState != 0)
			{
				_blinkAnimation.PostStateMachineEvent(DEFAULT_PATTERN);
				_blinkAnimation.PostStateMachineEvent(slot96WinState.GetName());
			}
		}

		public void Handle(Accelerate message)
		{
			_blinkAnimation.PostStateMachineEvent(DEFAULT_PATTERN);
		}
	}
}
