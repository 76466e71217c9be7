/*
 * Declares an awaitable show and update of the wild multiplier and a synchronous hide.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.WildMultiplier
{
	public interface ISlot278FreeSpinsWildMultiplierController
	{
		Task ShowMultiplierAsync(CancellationToken token);
		Task UpdateMultiplierAsync(CancellationToken token);
		void HideMultiplier();
	}
}
