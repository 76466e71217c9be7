/*
 * Declares the respin lifecycle as cancellable tasks: begin, recovery, pre-process, process,
 * retrigger and end.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;

namespace TelmeRia.Slot.Slot.Slot280.ReSpins.Controller
{
	/// <summary>
	/// The slot variant adds a check of whether a given game mode is supported.
	/// </summary>
	internal interface ISlot280ReSpinsSlotController : ISlot280ReSpinsController
	{
		bool IsModeSupported(Slot280GameMode mode);
	}

	internal interface ISlot280ReSpinsController
	{
		Task BeginAsync(CancellationToken token);
		Task RecoveryAsync(CancellationToken token);
		Task PreProcessAsync(CancellationToken token);
		Task ProcessAsync(CancellationToken token);
		Task RetriggerAsync(CancellationToken token);
		Task EndAsync(CancellationToken token);
	}
}
