/*
 * Declares the battle sequence as awaitable, cancellable steps: dimming and undimming the scene,
 * showing a hunter chosen by index, processing one bonus battle, and hiding the battle.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot272.Battle.Bonus;

namespace TelmeRia.Slot.Slot.Slot272.Battle.Controller
{
	internal interface ISlot272BattleController
	{
		Task DimAsync(CancellationToken token);
		Task UndimAsync(CancellationToken token);
		Task ShowHunterAsync(int hunterIndex, CancellationToken token);
		Task ProcessBattleAsync(Slot272BonusBattleInfo battleInfo, CancellationToken token);
		Task HideBattleAsync(CancellationToken token);
	}
}
