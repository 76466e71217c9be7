/*
 * Declares showing a jackpot popup for given jackpot data and hiding it again, both cancellable.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot275.Jackpot
{
	public interface ISlot275JackpotPopupController
	{
		Task ShowJackpotPopupAsync(Slot275JackpotData data, CancellationToken token);
		Task HideJackpotPopupAsync(CancellationToken token);
	}
}
