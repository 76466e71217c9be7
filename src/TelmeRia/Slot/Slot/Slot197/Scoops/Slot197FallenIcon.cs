/*
 * Holds one icon that fell during a respin: its icon id plus its source and destination cell
 * positions.
 */
namespace TelmeRia.Slot.Slot.Slot197.Scoops
{
	public class Slot197FallenIcon
	{
		public int PositionFrom { get; }
		public int PositionTo { get; }
		public int IconId { get; }

		public Slot197FallenIcon(int iconId, int from, int to)
		{
			IconId = iconId;
			PositionFrom = @from;
			PositionTo = to;
		}
	}
}
