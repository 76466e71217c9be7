/*
 * Declares one synchronous hook that receives a total win as a double.
 */
namespace TelmeRia.Slot.Slot.Slot272.Footer
{
	internal interface ISlot272TotalWinAnimator
	{
		void UpdateTotalWin(double win);
	}
}
