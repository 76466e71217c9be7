/*
 * Declares four string state names for the companion, one of them for upgrade.
 */
namespace TelmeRia.Slot.Slot.Slot278.Companion
{
	public interface ISlot278CompanionStateNameProvider
	{
		string Idle { get; }
		string ReactToReels { get; }
		string ReactToProgress { get; }
		string ReactToUpgrade { get; }
	}
}
