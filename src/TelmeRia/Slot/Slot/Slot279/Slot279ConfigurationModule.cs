/*
 * Registers slot 279's configuration with Autofac. The config is loaded once per lifetime scope
 * through ISlotConfigManager under id 279, and each sub-config is exposed as its own service by
 * reading a property of that shared instance. Every registration is per lifetime scope and goes
 * through the same config, so all consumers in a scope see parts of one loaded object.
 */
using Autofac;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Anticipation.Calculator;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot278.Configuration;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot279
{
    public class Slot279ConfigurationModule : Module
    {
         protected override void Load(ContainerBuilder builder)
        {
            builder.Register(c =>
                    c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot279Config>(279))
                .AsSelf()
                .As<ISlot278Config>()
                .As<ILandingIconsConfig>()
                .AsSelf()
                .InstancePerLifetimeScope();

            // The slot params take both slot sizes, converted by ToMonosyneSize, plus the scatter
            // ids. PostConstruction runs in OnActivated, after the constructor has finished.
            builder.Register(c =>
                    new Slot278SlotParams(
                        c.Resolve<TelmeRia.Core.Conditions.IConditionProvider>(),
                        c.Resolve<ISlot278Config>().RegularSlotSize.ToMonosyneSize(),
                        c.Resolve<ISlot278Config>().ReSpinSlotSize.ToMonosyneSize(), 
                        c.Resolve<ISlot278Config>().ScatterIconIds))
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope()
                .OnActivated(h => { h.Instance.PostConstruction(); });

            builder.Register(c => c.Resolve<ISlot278Config>().SlotSwitcherConfig)
                .InstancePerLifetimeScope();

            builder.Register(c => c.Resolve<ISlot278Config>().AnticipationCalculatorConfig)
                .InstancePerLifetimeScope();

            builder.Register(c => c.Resolve<ISlot278Config>().ProgressConfig)
                .InstancePerLifetimeScope();

            builder.Register(c => c.Resolve<ISlot278Config>().RespinConfig)
                .InstancePerLifetimeScope();

            // Only the anticipation timing is registered under an interface. The other property
            // registrations resolve by their concrete return types.
            builder.Register(c => c.Resolve<ISlot278Config>().AnticipationConfiguration)
                .As<IAnticipationConfig>()
                .InstancePerLifetimeScope();

            // This is read through the concrete Slot279Config, and the free-spins module takes
            // RandomWildIconId from it.
            builder.Register(c => c.Resolve<Slot279Config>().FreeSpinsConfig)
                .InstancePerLifetimeScope();

            builder.Register(c => c.Resolve<ISlot278Config>().JackpotConfig)
                .InstancePerLifetimeScope();
        }
    }
}
