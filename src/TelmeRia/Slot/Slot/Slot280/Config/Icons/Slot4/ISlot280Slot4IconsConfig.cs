/*
 * Declares the fourth slot's icon setup: a separate cash icon file, id lists that include jackpot
 * and fireworks icons, an empty icon id and a replacement pair.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot4
{
	public interface ISlot280Slot4IconsConfig
	{
		string IconsFileName { get; }
		string CashIconFileName { get; }
		IList<int> RegularIconsIds { get; }
		IList<int> SuperIconsIds { get; }
		IList<int> ScatterIconsIds { get; }
		IList<int> LandedIconsIds { get; }
		IList<int> JackpotIconsIds { get; }
		IList<int> FireworksIconsIds { get; }
		IList<int> CashIconsIds { get; }
		int EmptyIconId { get; }
		ISlot280IconsReplaceConfig IconsReplaceConfig { get; }
	}
}
