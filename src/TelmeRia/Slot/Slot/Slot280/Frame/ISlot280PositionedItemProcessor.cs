/*
 * Declares awaitable, cancellable processing of a sequence of positioned item info, whose
 * parameter is named icons.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot280.Frame
{
	public interface ISlot280PositionedItemProcessor
	{
		Task ProcessItemsAsync(IEnumerable<Slot280PositionedItemInfo> icons, CancellationToken token);
	}
}
