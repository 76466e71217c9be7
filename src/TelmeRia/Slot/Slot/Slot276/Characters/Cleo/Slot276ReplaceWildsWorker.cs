/*
 * Clears the full-wild reels from the held response by delegating to the wild replace icon
 * controller.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Cleo
{
	public class Slot276ReplaceWildsWorker : IWorker
	{
		private readonly Slot276WildReplaceIconController _controller;

		public Slot276ReplaceWildsWorker(Slot276WildReplaceIconController controller)
		{
			_controller = controller;
		}

		public Task DoWorkAsync(CancellationToken token)
		{
			// This runs synchronously, and the worker returns an already completed task.
			_controller.ReplaceWildReels();
			return Task.CompletedTask;
		}
	}
}
