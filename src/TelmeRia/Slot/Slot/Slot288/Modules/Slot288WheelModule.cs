/*
 * Registers Slot288's wheel types with Autofac: the wheel config taken from the custom config, the
 * wheel controller and its facade, an iteration processor for the fallen icons pipeline, and a
 * sector-changed sound handler.
 */
using Autofac;
using TelmeRia.Slot.Slot.Slot288.Config;
using TelmeRia.Slot.Slot.Slot288.Wheel;
using TelmeRia.Slot.Slot.Slot245.FallenIcons.IterationProcessors;
using TelmeRia.Slot.Wheel;

namespace TelmeRia.Slot.Slot.Slot288.Modules
{
    public class Slot288WheelModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // The config is not built by the container. It is read from the resolved
            // Slot288CustomConfig, once per lifetime scope.
            builder.Register(c => c.Resolve<Slot288CustomConfig>().WheelConfig)
                .AsSelf().As<IWheelConfig>()
                .InstancePerLifetimeScope();

            // ExternallyOwned means the container never disposes the controller. With no lifetime
            // set, Autofac creates a new instance for each resolution.
            builder.RegisterType<Slot288WheelController>().ExternallyOwned();

            // Exposing it as ISlot245FallenIconsIterationProcessor lets code that resolves that
            // interface pick up the wheel processing.
            builder.RegisterType<Slot288WheelIterationProcessor>()
                .AsSelf().As<ISlot245FallenIconsIterationProcessor>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot288WheelControllerFacade>()
                .AsSelf().InstancePerLifetimeScope();
            
            // Registered only as the interface, so resolving Slot288SectorChangedSoundHandler
            // directly fails.
            builder.RegisterType<Slot288SectorChangedSoundHandler>()
                .As<IWheelSectorChangedSoundHandler>().InstancePerLifetimeScope();

        }
    }
}
