/*
 * Lets spin code wait until the free-spins component reports the slot ready. A
 * TaskCompletionSource is completed by the component's OnSlotReady event.
 */
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot143.SlotSwitching
{
	internal class Slot143SwitchingHelper
	{
		public Slot143FreeSpinsComponent FreeSpinsComponent { get; }
		public TaskCompletionSource<bool> SlotReadyTask = new TaskCompletionSource<bool>();

		public Slot143SwitchingHelper(Slot143FreeSpinsComponent freeSpinsComponent)
		{
			FreeSpinsComponent = freeSpinsComponent;
			FreeSpinsComponent.OnSlotReady += () => SlotReadyTask.TrySetResult(true);
		}

		public async Task SlotSwitching()
		{
			if (!FreeSpinsComponent.IsSlotReady)
			{
				// A fresh source is created for each wait, so a result completed earlier does not
				// let this call pass straight through.
				SlotReadyTask = new TaskCompletionSource<bool>();
				await Task.WhenAll(SlotReadyTask.Task);
			}
		}
	}
}
