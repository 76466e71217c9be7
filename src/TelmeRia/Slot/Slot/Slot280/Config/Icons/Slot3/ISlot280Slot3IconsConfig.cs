/*
 * Declares the third slot's icon setup. The nudging and wild entries are single indexes rather
 * than id lists, and they sit beside the id lists, an empty icon id and a replacement pair.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot3
{
	public interface ISlot280Slot3IconsConfig
	{
		string IconsFileName { get; }
		IList<int> RegularIconsIds { get; }
		int FreeSpinsNudgingIconIndex { get; }
		int RegularWildIconIndex { get; }
		IList<int> SuperIconsIds { get; }
		IList<int> ScatterIconsIds { get; }
		IList<int> LandedIconsIds { get; }
		int EmptyIconId { get; }

		IList<int> StickyIconsIds { get; }

		ISlot280IconsReplaceConfig IconsReplaceConfig { get; }
	}
}
