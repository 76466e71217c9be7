/*
 * Declares synchronous start and stop of jackpot icon animations.
 */
namespace TelmeRia.Slot.Slot.Slot275.Jackpot
{
	internal interface ISlot275JackpotIconsController
	{
		void StartAnimations();
		void StopAnimations();
	}
}
