/*
 * Declares a Slot288 expanded icon with its node, its position and size on the reels, and
 * cancellable appear and animate steps.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot288.ExpandedIcons.Icon;

public interface ISlot288ExpandedIcon
{
    AbstractNode Node { get; }
    Point ReelsPosition { get; }
    Size ReelsSize { get; }

    Task AnimAsync(CancellationToken token);
    Task AppearAsync(CancellationToken token);
}
