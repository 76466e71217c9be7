/*
 * Declares two awaitable, cancellable ways to show extra win line wins: in parallel and in
 * sequence.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot275.ExtraWinLine
{
	public interface ISlot275ExtraWinLineController
	{
		Task ShowParallelWinAsync(CancellationToken token);
		Task ShowSequentialWinAsync(CancellationToken token);
	}
}
