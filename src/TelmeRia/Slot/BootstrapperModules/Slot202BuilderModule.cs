/*
 * Inherits the slot 125 registrations unchanged and only overrides MachineId so that it reports
 * 202.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.BootstrapperModules;
using Monosyne.Components;
using Monosyne.Components.Interfaces;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot202BuilderModule : Slot125BuilderModule
    {
        protected override int MachineId => 202;
    }
}
