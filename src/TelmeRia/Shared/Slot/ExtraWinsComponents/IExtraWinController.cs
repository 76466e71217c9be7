/*
 * Processes an extra win of a given ExtraWinType as a task that takes a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.Slot.ExtraWinsComponents
{
	public interface IExtraWinController
	{
		Task ProcessExtraWinAsync(ExtraWinType winType, CancellationToken token);
	}
}
