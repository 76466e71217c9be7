/*
 * Mutable pair of a rock position integer and a state name.
 */
namespace TelmeRia.Slot.Slot.Slot213.Models
{
	class StickyRockState
	{
		public int Position { get; set; }
		public string State { get; set; }
	}
}
