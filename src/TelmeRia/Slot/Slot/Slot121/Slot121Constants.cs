/*
 * Constants used by the Slot121 footer and big video code, such as the total win start text, its
 * animation duration and the holder node id.
 */
using System;

namespace TelmeRia.Slot.Slot.Slot121
{
	public class Slot121Constants
	{
		public const String TotalWinStartValue = "0";
		public const String BigVideoHolder = "stack_anim_pos";
		public const Int32 TotalWinDuration = 1000;
		public const Int32 MinimumStackSize = 3;
		public const Int32 ScatterIconIndex = 0;

	}
}
