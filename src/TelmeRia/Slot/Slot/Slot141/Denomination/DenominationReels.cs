using System.Collections.Generic;
using TelmeRia.Slot.Common.Denomination;

namespace TelmeRia.Slot.Slot.Slot141.Denomination
{
	/// <summary>
	/// Contains parameters that are needed to created a denomination for the Slot141
	/// </summary>
	class DenominationReels : BaseDenominationItem
	{
		public List<List<int>> Reels { get; set; }

		/// <summary>
		/// Selects which engine's reels this denomination item applies to.
		/// </summary>
		public int EngineIndex { get; set; }
	}
}
