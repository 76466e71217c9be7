/*
 * Builds the mode switcher and initializes it once this component initializes.
 */
using System;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot278.SlotSwitcher
{
    public class Slot278ModeSwitcherComponent : SlotComponent
    {
        private readonly Func<Slot278SlotSwitcher> _slotSwitcherBuilder;

        public Slot278ModeSwitcherComponent(Func<Slot278SlotSwitcher> slotSwitcherBuilder)
        {
            _slotSwitcherBuilder = slotSwitcherBuilder;
        }

        public override void Initialize()
        {
            base.Initialize();

            // A new switcher is built on each Initialize and is not kept, so its setup runs as
            // part of that call.
            _slotSwitcherBuilder.Invoke().Initialize();
        }
    }
}
