/*
 * Registers one game's components in Autofac on top of the common state-machine module. Most types
 * are exposed as the base service that shared code resolves: slot params, footer, response
 * factory, reel engine component, icon model, enumerator, action plan builder and centering.
 * Others are registered only as themselves. Every registration is InstancePerLifetimeScope, so
 * each lifetime scope gets one shared instance of each.
 */
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.StartSlot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.LongIcons;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.Slot.Slot90;
using TelmeRia.Slot.Slot.Slot90.ResponseProviders;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using System.Collections.Generic;
using System.Linq;
using ReelEngineComponentBase = TelmeRia.Shared.Slot.EnvironmentComponents.ReelEngineComponentBase;
using IconDescr = ReelsEngine.IconDescr;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Mermaid Fantasy game: long icons, its own reel engine and a server response factory.
    /// </summary>
    public class Slot90BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Runs first so that the registrations below, made later for the same services, are
            // the defaults Autofac resolves.
            base.Load(builder);
            builder.RegisterType<MermaidFantasySlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            // AsSelf lets components depend on the concrete footer and share the instance used as
            // FooterComponent.
            builder.RegisterType<MermaidFantasyFooterComponent>().As<FooterComponent>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<MermaidFantastyResponseFactory>().As<IProviderFactory>().InstancePerLifetimeScope();
            // The generic reel engine component is closed over this game's engine and exposed only
            // as ReelEngineComponentBase.
            builder.RegisterType<ReelEngineComponent<MermaidFantasyReelEngine>>().As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            // Long icons replace the default icon model wherever DefaultIconModelComponent is
            // requested.
            builder.RegisterType<LongIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<MermaidFantasyEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<MermaidFantasyActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
            // Registered without As, so it resolves only by its own concrete type.
            builder.RegisterType<MermaidFantasyConfiguredSpanReelsComponent>().InstancePerLifetimeScope();
            // Built by hand with an empty list and null, so no draw order overrides apply to this
            // game.
            builder.Register(c =>
            {
                return new DefaultIconsDrawOrderComponent(new List<int>(),null);
            }).InstancePerLifetimeScope();
            // These are likewise registered only as themselves.
            builder.RegisterType<MermaidFantasyWildsAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RhombusSlotTouchHookComponent>().InstancePerLifetimeScope();
            builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
        }
    }
}
