/*
 * Supplies this slot's big-video activator, bound to the first reel engine of the multi-engine
 * environment. It also makes the stack detector require a stack as large as the whole reel area.
 */
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Common.SuperStack;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Components;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot167.BigVideo
{
	internal class Slot167BigVideoActivatorComponent : BigVideoActivatorComponent
	{
		public Slot167BigVideoActivatorComponent(bool playSound = true)
			: base(playSound)
		{
		}

		protected override BigVideoActivator GetBigVideoActivator(LoadContext context, GameComponent bigVideoHolder)
		{
			// Requires the environment to be the multi-engine type.
			return new Slot167BigVideoActivator(((MultiEngineMachineEnvironment)MachineEnvironment).MultiReelEngines.ReelEngines[0], context, bigVideoHolder);
		}

		protected override ViewReelsSuperStackDetector GetStackDetector(Size minStackSize, Size reelAreaSize)
		{
			// The requested minimum size is ignored, so only a stack filling the reel area counts.
			return base.GetStackDetector(reelAreaSize, reelAreaSize);
		}
	}
}
