/*
 * Declares the stopping mega symbol view: its scene node plus awaitable stop and win animations.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot272.MegaSymbol.Ui
{
	internal interface ISlot272MegaSymbolStop
	{
		AbstractNode Scene { get; }

		Task StopAsync(CancellationToken token);

		Task WinAsync(CancellationToken token);
	}
}
