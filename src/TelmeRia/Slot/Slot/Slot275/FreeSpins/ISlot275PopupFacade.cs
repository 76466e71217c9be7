/*
 * Declares awaitable start and end popups, neither of which takes a cancellation token.
 */
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot275.FreeSpins
{
	public interface ISlot275PopupFacade
	{
		Task ShowStartPopupAsync();
		Task ShowEndPopupAsync();
	}
}
