/*
 * Sets up the slot parameters with four lines, two scatter icons taken from the first two
 * Slot129Constants scatter ids, and scene version V2.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot129;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot140
{
	public class Slot140Params : SeparatedResourceSlotParams
	{
		public Slot140Params()
		{
			base.LineCount = 4;
			base.ScatterIcons = new List<IconDescr>
			{
				new IconDescr(Slot129Constants.ScatterIconIds[0]),
				new IconDescr(Slot129Constants.ScatterIconIds[1])
			};
			base.SceneVersion = SceneVersion.V2;
		}
	}
}
