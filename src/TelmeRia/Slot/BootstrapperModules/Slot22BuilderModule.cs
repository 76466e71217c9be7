/*
 * Configures machine 22 on the dynamic game-state-machine module. It adds expandable-wild
 * operations and expandable-wild variants of the spin, free-spin and bonus animations, plus
 * graphics params with a fixed scatter list and full-reel wild enumerator. It also registers
 * scatter and wild-activation settings, a background sound component and a static-lines bet
 * manager. Each registration is scoped per lifetime scope and, coming after base.Load, overrides
 * any registration the base made for the same service.
 */
using Autofac;
using ZALVETIA.Common.UI.Notifications;
using TelmeRia.Core.Factory;
using TelmeRia.Core.Icons;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ScatterGame;
using ContentSystem;
using ContentSystem.Scenes;
using MinigameEngine;
using MinigameEngine.MultiEngine.Builders;
using ReelsEngine;
using Slots.Common.Resolution;
using System.Collections.Generic;
using TelmeRia.Slot.Actions.ExpandableWilds;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot22;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot3;
using TelmeRia.Slot.Slot.Slot4;
using TelmeRia.Slot.Actions.Lines.Animations;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot22BuilderModule : DynamicGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.RegisterType<ExpandableWildOperations>()
                .As<IExpandableWildOperations>().InstancePerLifetimeScope();

            // The object initializer sets only these three properties; every other property keeps
            // its DefaultGraphicsSlotParams default.
            builder.Register(c => new DefaultGraphicsSlotParams
            {
                SceneVersion = SceneVersion.V2,
                WildEnumerator = new FullReelWildEnumerator(3),
                ScatterIcons = new List<IconDescr>
                {
                    new IconDescr(5,1),
                    new IconDescr(1,1)
                }
            }).As<IGraphicsSlotParams>().InstancePerLifetimeScope();

            // These three registrations replace the shared regular, free-spin and bonus animation
            // base types with their expandable-wild variants.
            builder.RegisterType<ExpandableRegularSpinAnimationComponent>()
                .As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ExpandableFreeSpinAnimationComponent>()
                .As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ExpandableBonusAnimationComponent>()
                .As<BonusAnimationComponent>().InstancePerLifetimeScope();

            builder.RegisterType<CleopatraFooterComponent>()
                .As<FooterComponent>().InstancePerLifetimeScope();

            builder.Register(c => new ScatterType(false, 5)).InstancePerLifetimeScope();

            // The wild list holds one descriptor built with the single-argument IconDescr
            // constructor, unlike the two-argument scatter descriptors above.
            builder.Register(c => new CommonWildActivatorComponent(5, new List<IconDescr> { new IconDescr(2) }))
                .InstancePerLifetimeScope();

            builder.RegisterType<SequenceScatterPayComponent>().As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();

            // Arguments are positional, so the two leading strings must stay in the constructor's
            // order; the array currently holds a single name.
            builder.Register(c =>
                new AlternativeBgSoundComponentWithScatter("sound", "stop_sound", new[] {"free_spins_bg"}))
                .InstancePerLifetimeScope();
            
            // One registration exposed under two services, so within a scope resolving
            // StaticLinesBetManager or GameFeatureManager returns the same instance.
            builder.RegisterType<StaticLinesBetManager>().AsSelf().As<GameFeatureManager>().InstancePerLifetimeScope();
        }
    }
}
