/*
 * Configures an Autofac container for machine 271 by reusing machine 248's setup, then mapping
 * 271's wheel controller, switcher and wheel sound onto the service types 248 code resolves.
 */
using Autofac;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Slot.Slot248.Train;
using TelmeRia.Slot.Slot.Slot248;
using TelmeRia.Slot.Slot.Slot271.Wheel;
using TelmeRia.Slot.Slot.Slot271;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot271BuilderModule : Slot248BuilderModule
    {

        protected override int MachineId
        {
            get
            {
                return 271;
            }
        }

        protected override void Load(ContainerBuilder builder)
        {
            // Runs first so the lines below register later; Autofac resolves a service to its last
            // registration.
            base.Load(builder);      
            // One instance per lifetime scope serves both service types.
            builder.RegisterType<Slot271WheelControllerComponent>().As<Slot248TrainControllerComponent>().As<ITrainController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot271Switcher>().As<Slot248Switcher>().InstancePerLifetimeScope();
            builder.RegisterType<Slot271WheelSoundComponent>().As<IWheelSound>().As<Slot248TrainSoundComponent>().As<ITrainSound>().InstancePerLifetimeScope();
        }

    }
}
