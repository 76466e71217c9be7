/*
 * Declares the respin timings, together with the AllMine reel count, wait duration and bonus game
 * id.
 */
namespace TelmeRia.Slot.Slot.Slot280.Config.Respin
{
	internal interface ISlot280RespinConfig
	{
		int AllMineReelCount { get; }
		int AllMineAfterBonusWinWaitDuration { get; }
		int AllMineBonusGameId { get; }
		int RespinRetriggerDelay { get; }
		int RespinCounterUpdateDelay { get; }
		int RespinWinboxUpdateDelay { get; }
	}
}
