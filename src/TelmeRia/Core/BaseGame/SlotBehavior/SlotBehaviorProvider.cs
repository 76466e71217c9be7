/*
 * Holds one resolved ISlotBehavior per game mode; whoever builds it fills the slots and may leave
 * some null.
 */
namespace TelmeRia.Core.BaseGame.SlotBehavior
{
	public class SlotBehaviorProvider
	{
		public ISlotBehavior RegularSpinBehavior { get; set; }
		public ISlotBehavior FreeSpinBehavior { get; set; }
		public ISlotBehavior ReSpinBehavior { get; set; }
		public ISlotBehavior AutoSpinBehavior { get; set; }
		public ISlotBehavior ScatterBehavior { get; set; }
		public ISlotBehavior BonusBehavior { get; set; }
	}
}
