/*
 * Declares the second slot's icon setup. Jackpot and sticky icons are split into small and big
 * lists, and the sticky frame and moon ids each have small and big variants. These sit beside the
 * dimmed, big and other category lists, an empty id and a replacement pair.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot2
{
	public interface ISlot280Slot2IconsConfig
	{
		string IconsFileName { get; }
		IList<int> RegularIconsIds { get; }
		IList<int> DimmedIconsIds { get; }
		IList<int> BigIconsIds { get; }
		IList<int> SuperIconsIds { get; }
		IList<int> ScatterIconsIds { get; }
		IList<int> LandedIconsIds { get; }
		IList<int> CashIconsIds { get; }
		IList<int> SmallJackpotIconsIds { get; }
		IList<int> BigJackpotIconsIds { get; }
		IList<int> SmallStickyIconsIds { get; }
		IList<int> BigStickyIconsIds { get; }
		int EmptyIconId { get; }
		int SmallStickyFrameIconId { get; }
		int BigStickyFrameIconId { get; }
		int SmallStickyMoonIconId { get; }
		int BigStickyMoonIconId { get; }
		ISlot280IconsReplaceConfig IconsReplaceConfig { get; }
	}
}
