/*
 * Loads slot 278's custom configuration once per lifetime scope and exposes it, along with its
 * sections, to the container. Each section registration reads from that same root instance, so
 * every consumer in a scope sees one loaded config. The graphics slot params are built from the
 * config's regular and respin sizes and its scatter ids.
 */
using Autofac;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Anticipation.Calculator;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot278.Configuration;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot278.Modules
{
    public class Slot278ConfigurationModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // One registration serves three services, so the config is loaded once per scope no
            // matter which of them is requested.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot278Config>(278))
                .AsSelf()
                .As<ISlot278Config>()
                .As<ILandingIconsConfig>()
                .InstancePerLifetimeScope();
            
            // OnActivated runs PostConstruction right after the container builds the instance and
            // before it is returned to the resolver. An instance created with new outside the
            // container skips this step.
            builder.Register(c =>
                    new Slot278SlotParams(
                        c.Resolve<Core.Conditions.IConditionProvider>(),
                        c.Resolve<ISlot278Config>().RegularSlotSize.ToMonosyneSize(),
                        c.Resolve<ISlot278Config>().ReSpinSlotSize.ToMonosyneSize(),
                        c.Resolve<ISlot278Config>().ScatterIconIds))
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope()
                .OnActivated(h => h.Instance.PostConstruction());
            
            // Section registrations use the lambda's return type as the service, so consumers
            // depend on the section types directly. Only AnticipationConfiguration below is
            // exposed through an interface instead.
            builder.Register(c => c.Resolve<ISlot278Config>().SlotSwitcherConfig)
                .InstancePerLifetimeScope();
            
            builder.Register(c => c.Resolve<ISlot278Config>().AnticipationCalculatorConfig)
                .InstancePerLifetimeScope();
            
            builder.Register(c => c.Resolve<ISlot278Config>().ProgressConfig)
                .InstancePerLifetimeScope();
            
            builder.Register(c => c.Resolve<ISlot278Config>().RespinConfig)
                .InstancePerLifetimeScope();
            
            builder.Register(c => c.Resolve<ISlot278Config>().AnticipationConfiguration)
                .As<IAnticipationConfig>()
                .InstancePerLifetimeScope();
            
            builder.Register(c => c.Resolve<ISlot278Config>().JackpotConfig)
                .InstancePerLifetimeScope();
        }
    }
}
