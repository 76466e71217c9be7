/*
 * Declares a battle character that exposes its scene node and plays show, idle, win and lose
 * animations as cancellable tasks.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot272.Battle.Ui
{
	internal interface ISlot272Character
	{
		AbstractNode Scene { get; }

		Task ShowAsync(CancellationToken token);
		Task IdleAsync(CancellationToken token);
		Task WinAsync(CancellationToken token);
		Task LoseAsync(CancellationToken token);
	}
}
