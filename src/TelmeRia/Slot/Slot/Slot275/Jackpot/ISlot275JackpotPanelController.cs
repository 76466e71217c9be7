/*
 * Declares a parameterless panel update and a reset for one jackpot id.
 */
namespace TelmeRia.Slot.Slot.Slot275.Jackpot
{
	public interface ISlot275JackpotPanelController
	{
		void Update();
		void Reset(int jackpotId);
	}
}
