/*
 * Registers the Slot148 machine's components in an Autofac container, on top of the dynamic game
 * state machine registrations loaded by the base module. Most lines bind a Slot148 class to the
 * shared base type or interface that other components ask for, so resolving that service yields
 * the Slot148 variant. The rest register concrete components or build them by hand from
 * Slot148Constants values. Every registration here is per lifetime scope, so all consumers in one
 * scope share a single instance, and the wheel bonus and sticky and random wild pieces see the
 * same parameter and helper objects.
 */
using Autofac;
using ContentSystem.Scenes;
using TelmeRia.Core.Icons;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Shared.Slot.Components.Sounds;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Components;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Controllers;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot1;
using TelmeRia.Slot.Slot.Slot118;
using TelmeRia.Slot.Slot.Slot129;
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot141.Reels;
using TelmeRia.Slot.Slot.Slot148;
using TelmeRia.Slot.Slot.Slot148.Animation;
using TelmeRia.Slot.Slot.Slot148.RandomWild;
using TelmeRia.Slot.Slot.Slot148.Reels;
using TelmeRia.Slot.Slot.Slot148.Scatter;
using TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel;
using TelmeRia.Slot.Slot.Slot148.Sticky;
using TelmeRia.Slot.Slot.Slot149.Animations;
using TelmeRia.Slot.Slot.Slot4;
using TelmeRia.Slot.Slot.Slot14;
using TelmeRia.Slot.Slot.Slot150;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Scene.Common;
using Slots.Common;
using Slots.Common.Utils;
using ReelsEngine;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.ExpandableWilds;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.PopupActivation;
using TelmeRia.Shared.Managers;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot148BuilderModule : DynamicGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Base registrations run first. Where a line below registers a service the base also
            // provides, Autofac resolves the later registration by default, so these lines act as
            // overrides.
            base.Load(builder);
            builder.RegisterType<Slot148SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<Slot148WheelOfFortuneParameters>().As<IWheelOfFortuneParameters>().InstancePerLifetimeScope();
            builder.RegisterType<Slot148RandomWildAnimationParameters>().As<IRandomWildAnimationParameters>().InstancePerLifetimeScope();
            builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot148IconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            // Built through a lambda because the constructor takes a literal true that the
            // container would not supply. The instance is exposed only as ReelEngineComponentBase.
            builder.Register(c => new ReelEngineComponent(true)).As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            builder.RegisterType<Slot148SubstituteIconsFinder>().As<IIconsFinder>().InstancePerLifetimeScope();
            builder.RegisterType<Slot148RandomWildComponent>().InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot148ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot148RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot148ReelsSubstituteHelper>().As<IReelsSubstituteHelper>().InstancePerLifetimeScope();
            builder.RegisterType<Slot148GameConfigIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot148BaloonComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot148WheelOfFortuneComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot148DisplayWheelOfFortuneComponent>().InstancePerLifetimeScope();

            // The lambda passes the IWheelOfFortuneParameters registered above, which resolves to
            // this scope's Slot148WheelOfFortuneParameters instance. It also passes the event
            // aggregator and the fixed MiniGames value from Slot148Constants.
            builder.Register(c => new Slot148WheelOfFortuneBonus(c.Resolve<IEventAggregator>(),
                c.Resolve<IWheelOfFortuneParameters>(),
                Slot148Constants.MiniGames))
                .InstancePerLifetimeScope();


            // Both constructor arguments receive the same UpperIcons value.
            builder.Register(c => new DefaultIconsDrawOrderComponent(
                    Slot148Constants.UpperIcons,
                    Slot148Constants.UpperIcons)).InstancePerLifetimeScope();

            // The second argument is a one-element array holding the integer id cast from
            // Icons.Sticky.
            builder.Register(c => new StickyIconsDrawOrderComponent(
                Slot148Constants.UpperIcons, new[] { (int)Icons.Sticky })).InstancePerLifetimeScope();

            builder.Register(c => new Slot148RandomWildIconComponent(
                    Slot148Constants.RandomWildIconIds
                )
            ).InstancePerLifetimeScope();

            // The helper is registered as itself, so any component in this scope that takes
            // BaseStickyWildHelper in its constructor gets this one instance built with the
            // Icons.Sticky id.
            builder.Register(c => new BaseStickyWildHelper((int)Icons.Sticky))
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot148StickyWildComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CustomAnticipatorsReelSoundModelComponent>().InstancePerLifetimeScope();
            // The free-spins background sound ids come from Slot148Constants, so changing them
            // means editing that constant, not this module.
            builder.Register(c =>
            new MultiFreeSpinsBgSoundComponent(Slot148Constants.FreeSpinsSoundsIds)).InstancePerLifetimeScope();

            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            // Offset and scale vectors are fixed literals, and one ScaleComponent instance is
            // shared within a scope.
            builder.Register(c =>
            new ScaleComponent(new Vector2D(-32, 5), new Vector2D(1.09f, 1.09f))).InstancePerLifetimeScope();
        }
    }
}
