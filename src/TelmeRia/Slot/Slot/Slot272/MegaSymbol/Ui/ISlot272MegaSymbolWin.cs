/*
 * Declares the winning mega symbol view: its scene node, an async icon id setter and an awaitable
 * show.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot272.MegaSymbol.Ui
{
	internal interface ISlot272MegaSymbolWin
	{
		AbstractNode Scene { get; }

		Task SetIconIdAsync(int id, CancellationToken token);
		Task ShowAsync(CancellationToken token);
	}
}
