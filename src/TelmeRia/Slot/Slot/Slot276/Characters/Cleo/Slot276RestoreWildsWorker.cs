/*
 * Puts the wild icons back on the full-wild reels through the wild replace icon controller.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Cleo
{
	public class Slot276RestoreWildsWorker : IWorker
	{
		private readonly Slot276WildReplaceIconController _controller;

		public Slot276RestoreWildsWorker(Slot276WildReplaceIconController controller)
		{
			_controller = controller;
		}

		public Task DoWorkAsync(CancellationToken token)
		{
			// The restore runs synchronously, and the token is not used.
			_controller.RestoreWildIcons();
			return Task.CompletedTask;
		}
	}
}
