/*
 * Declares a spinning mega symbol view with a scene node, an adjustable time scale, an async icon
 * id setter and an awaitable spin.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot272.MegaSymbol.Ui
{
	internal interface ISlot272MegaSymbolSpin
	{
		AbstractNode Scene { get; }

		void SetTimeScale(float scale);

		Task SetIconIdAsync(int id, CancellationToken token);

		Task SpinAsync(CancellationToken token);
	}
}
