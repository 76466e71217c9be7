/*
 * Fallen, movable and disposable icon with a settable integer win multiplier.
 */
using System;
using TelmeRia.Shared.Slot.Components.FallenIcons;
using TelmeRia.Shared.Slot.Components.MovableIcons;

namespace TelmeRia.Slot.Slot.Slot245.FallenIcons {
    public interface ISlot245FallenIcon : IFallenIcon, IMovableIcon, IDisposable {
        int WinMultiplier { get; set; }
    }
}
