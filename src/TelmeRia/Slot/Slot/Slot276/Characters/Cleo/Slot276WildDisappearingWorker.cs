/*
 * Switches off every wild reel overlay by resetting the wild reel controller.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Cleo
{
	public class Slot276WildDisappearingWorker : IWorker
	{
		private readonly Slot276WildReelController _controller;

		public Slot276WildDisappearingWorker(Slot276WildReelController controller)
		{
			_controller = controller;
		}

		public Task DoWorkAsync(CancellationToken token)
		{
			// Sends "off" to all wild reel nodes, not just the ones that were switched on.
			_controller.ResetReels();
			return Task.CompletedTask;
		}
	}
}
