/*
 * Declares a Slot290 icon free spin counter: its scene node and a text setter.
 */
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot290.Scatter.Counter;

public interface ISlot290IconFreeSpinCounter
{
    AbstractNode Node { get; }
    void SetText(string text);
}
