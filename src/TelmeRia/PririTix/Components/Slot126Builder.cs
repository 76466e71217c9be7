/*
 * Slot126 reuses Slot111Builder unchanged with its own module type, so its component list is
 * exactly what that builder produces.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Footer;

namespace TelmeRia.PririTix.Components
{
    public class Slot126Builder : Slot111Builder<Slot126BuilderModule>
    {
        public Slot126Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    };
}
