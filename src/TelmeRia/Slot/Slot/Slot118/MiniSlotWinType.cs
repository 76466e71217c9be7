/*
 * Four mini slot win kinds with implicit values, Jackpot 0 through None 3.
 */
namespace TelmeRia.Slot.Slot.Slot118
{
	enum MiniSlotWinType
	{
		Jackpot,
		X5,
		Other,
		None
	}
}
