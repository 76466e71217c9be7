/*
 * Declares a Slot282 stacked icon exposing its scene node and a cancellable play animation.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot282.StackedIcons.Icon;

public interface ISlot282StackedIcon
{
    AbstractNode Node { get; }

    Task PlayAsync(CancellationToken token);
}
