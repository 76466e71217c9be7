/*
 * Declares awaitable, cancellable show and hide steps for a character message view.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot276.Characters.ViewControllers
{
	public interface ISlot276CharacterMessageViewController
	{
		Task ShowMessage(CancellationToken token);
		Task HideMessage(CancellationToken token);
	}
}
