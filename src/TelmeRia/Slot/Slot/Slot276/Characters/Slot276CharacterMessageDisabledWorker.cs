/*
 * Worker step that puts the character message view back into its default state. It depends on the
 * concrete view controller class rather than the interface that the other message workers take,
 * and it completes synchronously.
 */
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot276.Characters.ViewControllers;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot276.Characters
{
	public class Slot276CharacterMessageDisabledWorker : IWorker
	{
		private readonly Slot276CharacterMessageViewController _characterMessageViewController;

		public Slot276CharacterMessageDisabledWorker(Slot276CharacterMessageViewController characterMessageViewController)
		{
			_characterMessageViewController = characterMessageViewController;
		}

		public Task DoWorkAsync(CancellationToken token)
		{
			_characterMessageViewController.Default();
			return Task.CompletedTask;
		}
	}
}
