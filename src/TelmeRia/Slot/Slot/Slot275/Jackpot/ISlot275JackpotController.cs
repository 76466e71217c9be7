/*
 * Declares one awaitable, cancellable step that shows the jackpot.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot275.Jackpot
{
	public interface ISlot275JackpotController
	{
		Task ShowJackpotAsync(CancellationToken token);
	}
}
