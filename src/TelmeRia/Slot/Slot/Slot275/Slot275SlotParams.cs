/*
 * Sets this game's slot parameters: V3 scenes, the old footer type, the global provider factory
 * flag and an empty scatter icon list. It also supplies a separated resource name convention.
 */
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;
using System.Collections.Generic;
using ContentSystem.Scenes;
using TelmeRia.Core.Conditions.SpinCondition;
using TelmeRia.Slot.Slot.Slot270;

namespace TelmeRia.Slot.Slot.Slot275
{
	class Slot275SlotParams : DefaultGraphicsSlotParams
	{
		public Slot275SlotParams()
		{
			SceneVersion = SceneVersion.V3;
			FooterType = TelmeRia.Slot.SlotCommon.FooterType.Old;
			UseGlobalProviderFactory = true;
			// The capacity of 2 only reserves room, so the list starts with no scatter icons.
			ScatterIcons = new List<IconDescr>(2);
		}

		public override IResourceNameConvention CreateResourceConvention()
		{
			return new SeparatedResourceNameConvention();
		}
	}
}
