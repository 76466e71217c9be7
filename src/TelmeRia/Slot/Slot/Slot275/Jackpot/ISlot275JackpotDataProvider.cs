/*
 * Declares jackpot lookups; collected defaults to false when it is omitted.
 */
namespace TelmeRia.Slot.Slot.Slot275.Jackpot
{
	public interface ISlot275JackpotDataProvider
	{
		long GetJackpotAmountById(int id, bool collected = false);
		Slot275JackpotData GetWinJackpotData();
		long GetRareWin();
	}
}
