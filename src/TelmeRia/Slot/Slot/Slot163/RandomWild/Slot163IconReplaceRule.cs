/*
 * Icon rule for the random-wild feature, read from the Slot163 config. An icon qualifies when its
 * id lies in the inclusive start-to-end range.
 */
using TelmeRia.Slot.Slot.Slot142.RandomWild;
using TelmeRia.Slot.SlotCommon.Slot163;

namespace TelmeRia.Slot.Slot.Slot163.RandomWild
{
	internal class Slot163IconReplaceRule : IIconReplaceRule
	{
		private readonly Slot163Config _config;

		public Slot163IconReplaceRule(Slot163Config config)
		{
			_config = config;
		}

		public bool IsRandomWildIcon(int iconId)
		{
			// Both bounds are inclusive. With a range of 10..12, ids 10, 11 and 12 qualify.
			return iconId >= _config.RandomWild.ReplaceFromStartId && iconId <= _config.RandomWild.ReplaceFromEndId;
		}

		public int GetReplacedWildIcon(int iconId)
		{
			// The result is ReplaceToId whatever id is passed in.
			return _config.RandomWild.ReplaceToId;
		}
	}
}
