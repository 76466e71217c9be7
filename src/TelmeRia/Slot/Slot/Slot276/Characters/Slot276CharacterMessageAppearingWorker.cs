/*
 * Worker step that shows the character message. It returns the view controller's own task, so the
 * pipeline waits until showing completes and the token is passed through to it.
 */
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot276.Characters.ViewControllers;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot276.Characters
{
	public class Slot276CharacterMessageAppearingWorker : IWorker
	{
		private readonly ISlot276CharacterMessageViewController _characterMessageViewController;

		public Slot276CharacterMessageAppearingWorker(ISlot276CharacterMessageViewController characterMessageViewController)
		{
			_characterMessageViewController = characterMessageViewController;
		}

		public Task DoWorkAsync(CancellationToken token)
		{
			return _characterMessageViewController.ShowMessage(token);
		}
	}
}
