/*
 * Carries two flags from a bet change response: whether the user changed the bet and whether
 * upgrade was pressed.
 */
namespace TelmeRia.Slot.Slot.Slot213.Events
{
	class BetChangeResponseEvent
	{
		public bool UserChangedBet { get; }
		public bool IsUpgradeButtonPressed { get; }

		public BetChangeResponseEvent(bool userChangedBet, bool isUpgradeButtonPressed)
		{
			UserChangedBet = userChangedBet;
			IsUpgradeButtonPressed = isUpgradeButtonPressed;
		}
	}
}
