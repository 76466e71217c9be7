/*
 * Declares two synchronous sound triggers, one for the jackpot icon and one for anticipation.
 */
namespace TelmeRia.Slot.Slot.Slot275.Jackpot
{
	public interface ISlot275JackpotSoundsController
	{
		void PlayJackpotIconSound();
		void PlayAnticipationSound();
	}
}
