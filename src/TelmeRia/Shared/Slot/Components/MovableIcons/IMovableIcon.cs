/*
 * Wraps a scene node with a settable grid Point position, and is disposable.
 */
using System;
using Monosyne;
using Monosyne.Scene.V3;

namespace TelmeRia.Shared.Slot.Components.MovableIcons
{
    public interface IMovableIcon : IDisposable
    {
        AbstractNode Node { get; }

        Point CurrentPosition { get; set; }
    }
}
