/*
 * Registers the shared slot game types, config managers and popup controllers with Autofac. Game,
 * factory and bootstrapper types are per-dependency and externally owned, so each resolve yields a
 * new object that the container never disposes. The config managers, popup controllers and slot id
 * storage are container-wide singletons. Two helpers get one instance per lifetime scope, so
 * everything resolved within the same scope shares them.
 */
using Autofac;
using TelmeRia.Shared;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Popups.SomethingWentWrong;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.PririTix.Components;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot83;
using TelmeRia.Slot.Slot.Slot49;
using TelmeRia.Slot.Slot.Slot111;
using TelmeRia.Slot.Slot.Slot159;
using TelmeRia.Slot.Slot.Slot98;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class SlotsBaseModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ReelsGameFactory>()
                .ExternallyOwned();
            
            builder.RegisterType<GraphicsSlotGame>()
                .ExternallyOwned();
            
            // AsSelf plus As<ICurrentSlotIdStorage> on one SingleInstance registration makes both
            // services return the same object. An id stored through the interface is therefore
            // visible to code that holds the concrete type.
            builder.RegisterType<CurrentSlotIdStorage>().AsSelf().As<ICurrentSlotIdStorage>()
                .SingleInstance();
            
            builder.RegisterType<MultiplierSlotGame>()
                .ExternallyOwned();
            
            builder.RegisterType<MultiEngineSlotGame>()
                .ExternallyOwned();

            builder.RegisterType<SlotBootstrapper>()
                .ExternallyOwned();

            // These managers are registered only under their interfaces, so a request for the
            // concrete type, such as SingleEngineConfigManager, finds no registration here.
            builder.RegisterType<SingleEngineConfigManager>().As<ISlotConfigManager>().SingleInstance();
            builder.RegisterType<MultiEngineConfigManager>().As<IMultiEngineConfigManager>().SingleInstance();
            builder.RegisterType<SlotPopupController>().SingleInstance();
            builder.RegisterType<SlotStagePopupController>().SingleInstance();

            // Each new lifetime scope gets its own instance, which the scope disposes when it
            // ends.
            builder.RegisterType<FreeDoubleXpEventSenderController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<MachineOpenPopupManager>().As<IMachineOpenPopupManager>()
                .InstancePerLifetimeScope();

            builder.RegisterType<SlotSomethingWentWrongPopupController>()
                .ExternallyOwned();

            builder.RegisterType<Slot111SlotGame>()
                .ExternallyOwned();
            
            builder.RegisterType<Slot111ReelsGame>()
                .ExternallyOwned();

            // No file gives Slot98's win animation delay: its wins show at once.
            builder.RegisterType<Slot98ReelsGame>()
                .WithParameter(TypedParameter.From(0))
                .ExternallyOwned();
                        
            builder.RegisterType<Slot83GraphicsSlotGame>()
                .ExternallyOwned();

            builder.RegisterType<Slot159GraphicsSlotGame>()
                .ExternallyOwned();
        }
    }
}
