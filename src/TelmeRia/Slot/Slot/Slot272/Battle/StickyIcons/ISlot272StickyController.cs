/*
 * Declares the sticky icon flow: async steps that show, shrink, highlight and price icons by id,
 * plus a synchronous release that unsticks them.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons
{
	internal interface ISlot272StickyController
	{
		Task ShowInitialIconsAsync(CancellationToken token);
		Task ToSmallAsync(int exceptIconId, CancellationToken token);
		Task HighlightIconAsync(int iconId, CancellationToken token);
		Task ShowIconPriceAsync(int iconId, CancellationToken token);
		void UnStickIcons();
	}
}
