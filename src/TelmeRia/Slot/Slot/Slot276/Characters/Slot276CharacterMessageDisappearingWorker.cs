/*
 * Worker step that hides the character message and passes the token to the hide call.
 */
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot276.Characters.ViewControllers;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot276.Characters
{
	public class Slot276CharacterMessageDisappearingWorker : IWorker
	{

		private readonly ISlot276CharacterMessageViewController _characterMessageViewController;

		public Slot276CharacterMessageDisappearingWorker(ISlot276CharacterMessageViewController characterMessageViewController)
		{
			_characterMessageViewController = characterMessageViewController;
		}

		public Task DoWorkAsync(CancellationToken token)
		{
			// A completed task is returned right after HideMessage is called, so the pipeline does
			// not wait on anything that call may return.
			_characterMessageViewController.HideMessage(token);
			return Task.CompletedTask;
		}
	}
}
