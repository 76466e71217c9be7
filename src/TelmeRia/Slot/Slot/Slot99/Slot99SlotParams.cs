/*
 * Default graphics slot params with the scene version set to V3.
 */
using ContentSystem.Scenes;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot99
{
	internal class Slot99SlotParams : DefaultGraphicsSlotParams
	{
		public Slot99SlotParams()
		{
			base.SceneVersion = SceneVersion.V3;
		}
	}
}
