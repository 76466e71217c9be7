/*
 * Replaces the stacked animation with a MultiplierStackedAnimation built from the resource
 * factory, placeholder, icon bounds and scene version. The game and slot size go unused.
 */
using TelmeRia.Slot.Components.Stack;
using Monosyne.Components;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot98
{
	internal class Slot98StackedAnimationComponent : StackedAnimationComponent
	{
		protected override StackedAnimation CreateStackedAnimation(Monosyne.Game game, IResourceFactory resourceFactory, GameComponent placeholder, Monosyne.Size slotSize, Monosyne.Vector2D iconBounds)
		{
			return new MultiplierStackedAnimation(resourceFactory, placeholder, iconBounds, base.MachineEnvironment.SlotParams.SceneVersion);
		}
	}
}
