/*
 * Declares the mega symbol feature controller: initialization, an activity check, cleanup of
 * replaced icons, spin and stop steps that take an int time, and win and multiplier playback.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot272.MegaSymbol.Controller
{
	internal interface ISlot272MegaSymbolController
	{
		Task InitializeAsync(CancellationToken token);
		bool IsFeatureActive();
		void RemoveReplacedIcons();
		Task SpinAsync(int time, CancellationToken token);
		Task StopAsync(int time, CancellationToken token);
		Task WinAsync(CancellationToken token);
		Task PlayMultiplierAsync(CancellationToken token);
	}
}
