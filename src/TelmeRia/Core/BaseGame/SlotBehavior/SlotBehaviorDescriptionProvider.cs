/*
 * Settable slots for the description chosen for each game mode. Unset slots stay null, and passing
 * null to SlotBehaviorFactory.CreateBehavior makes the dictionary throw ArgumentNullException.
 */
namespace TelmeRia.Core.BaseGame.SlotBehavior
{
	public class SlotBehaviorDescriptionProvider
	{
		public SlotBehaviorDescription RegularSpinBehaviorDescription { get; set; }
		public SlotBehaviorDescription FreeSpinBehaviorDescription { get; set; }
		public SlotBehaviorDescription ReSpinBehaviorDescription { get; set; }
		public SlotBehaviorDescription AutoSpinBehaviorDescription { get; set; }
		public SlotBehaviorDescription ScatterBehaviorDescription { get; set; }
		public SlotBehaviorDescription BonusBehaviorDescription { get; set; }
	}
}
