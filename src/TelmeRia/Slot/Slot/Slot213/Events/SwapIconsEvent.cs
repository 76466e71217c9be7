/*
 * Message carrying two integer lists, Icons and ReplacableIcons, which the constructor stores as
 * given.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot213.Events
{
	class SwapIconsEvent
	{
		public IList<int> Icons { get; }
		public IList<int> ReplacableIcons { get; }


		public SwapIconsEvent(IList<int> icons, IList<int> replacableIcons)
		{
			Icons = icons;
			ReplacableIcons = replacableIcons;
		}
	}
}
