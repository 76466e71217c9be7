/*
 * Registers everything Slot167BuilderModule does through base.Load, then adds
 * Slot181RandomSlotSoundsComponent with one instance per lifetime scope.
 */
using Autofac;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot181;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot181BuilderModule : Slot167BuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.RegisterType<Slot181RandomSlotSoundsComponent>().InstancePerLifetimeScope();
        }
    }
}
