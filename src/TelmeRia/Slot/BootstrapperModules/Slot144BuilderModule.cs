/*
 * Registers the Slot144 game's components in Autofac on top of the dynamic game state machine
 * registrations from the base module. Slot-specific types replace base services such as the
 * footer, icon model, anticipators, scatter, spin and bonus animations, while other components are
 * registered under their own type. One jackpot count field feeds both the jackpot component and
 * the quick-hit animation. Three single-icon landing animators join the ILandingAnimator
 * collection, each for one of the ids also given to LandedIconComponent. Every registration yields
 * one instance per lifetime scope.
 */
using System.Collections.Generic;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.Components.DrawOrder;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.ButtonsBar.States;
using TelmeRia.Slot.ButtonsBar.States.NavigationStack;
using TelmeRia.Slot.Common;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.DebugScreen.Components;
using TelmeRia.Slot.DebugScreen.UI;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.Slot.Slot144;
using TelmeRia.Slot.Slot.Slot144.Animations;
using TelmeRia.Slot.Slot.Slot144.BaseGameLogic.AdditionalFreeSpins;
using TelmeRia.Slot.Slot.Slot144.BaseGameLogic.CollapseIcons;
using TelmeRia.Slot.Slot.Slot144.Data;
using TelmeRia.Slot.Slot.Slot144.LuaUpdates;
using TelmeRia.Slot.Slot.Slot144.LuaUpdates.FreeVersion;
using TelmeRia.Slot.Slot.Slot144.QuickHit;
using TelmeRia.Slot.Slot.Slot144.SlotSwitching;
using TelmeRia.Slot.Slot.Slot144.SlotSwitching.BaseGameLogic;
using TelmeRia.Slot.Slot.Slot144.SlotSwitching.Counters;
using TelmeRia.Slot.Slot.Slot144.SlotSwitching.States;
using TelmeRia.Slot.Slot.Slot144.Symbols;
using TelmeRia.Slot.SlotCommon;
using Autofac;
using Autofac.Core;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot144BuilderModule : DynamicGameStateMachineBuilderModule
    {
        /// <summary>
        /// Shared by the jackpot component and the quick-hit animation so both get the same count;
        /// the lambda reads it at resolve time, which is safe to rely on only because the field is
        /// readonly.
        /// </summary>
        private readonly int _jackpotCount = 8;

        protected override void Load(ContainerBuilder builder)
        {
            // Base registrations come first so the As<...> registrations below become the defaults
            // for those services under Autofac's last-registration-wins rule.
            base.Load(builder);

            // The TypedParameter supplies false to any bool constructor parameter of
            // StateMachineStartBonusComponent.
            builder.RegisterType<StateMachineStartBonusComponent>().As<StartBonusComponent>()
                .WithParameter(new TypedParameter(typeof(bool), false)).InstancePerLifetimeScope();
            builder.RegisterType<Slot144SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<ReferenceAnticipatorsActivatorComponent>().As<AnticipatorsActivatorComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            // FooterWithGameStateMachine is closed over Slot144Footer and served wherever
            // FooterComponent is resolved.
            builder.RegisterType<FooterWithGameStateMachine<Slot144Footer>>().As<FooterComponent>()
                .InstancePerLifetimeScope();
            builder.Register(c => new ScaleComponent(new Vector2D(-20, 3), new Vector2D(1.1f, 1.1f)))
                .InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
            // TypedParameter(int) hands the jackpot count to every int constructor parameter of
            // Slot144JackpotComponent, not one chosen by name.
            builder.RegisterType<Slot144JackpotComponent>().WithParameter(new TypedParameter(typeof(int), _jackpotCount)).InstancePerLifetimeScope();
            // Built by lambda with the same count as the jackpot component, so changing the field
            // keeps the two in step.
            builder.Register(c => new Slot144QuickHitAnimationComponent(_jackpotCount, new int[1]))
                .InstancePerLifetimeScope();
            builder.Register(c => new AlternativeFreeSpinsBgSoundComponent(new[] { "reels_spin_0" }))
                .InstancePerLifetimeScope();
            builder.RegisterType<AdditionalFreeSpinsBgComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot144CollapseIconsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot144LogoComponent>().InstancePerLifetimeScope();
            // The numeric arguments are passed as they stand; this component is exposed only under
            // its own type.
            builder.Register(c => new Slot144WildIconAnimationComponent(15, 1541, 14, 1000))
                .InstancePerLifetimeScope();
            builder.Register(c => new UpperOrderedIconsDrawOrderComponent(
                new List<int> { 2, 3, 1, 0 })).InstancePerLifetimeScope();
            // Each landing animator below receives one of these same three ids.
            builder.Register(c => new LandedIconComponent(new List<int> { 0, 1, 15 },
                "anim", new[] { "anticipation" })).InstancePerLifetimeScope();
            // For these three ILandingAnimator registrations, a component asking for the
            // collection gets all of them in this order, while resolving a single ILandingAnimator
            // returns the last one registered, the wild animator.
            builder.Register(
                    c => new BaseSingleLandingAnimationComponent<Slot144ScatterLandingAnimator>(false, new[] { 1 }))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            builder.Register(
                    c => new BaseSingleLandingAnimationComponent<Slot144BonusLandingAnimator>(false, new[] { 0 }))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            builder.Register(
                    c => new BaseSingleLandingAnimationComponent<Slot144WildLandingAnimator>(false, new[] { 15 }))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            // Its position after the animators is not required: dependencies are resolved when it
            // is first built, after all registrations exist.
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            // These four map slot-specific animation components onto their base services,
            // replacing the base module's defaults for them.
            builder.RegisterType<Slot144ScatterAnimationComponent>().As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot144RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot144FreeSpinAnimationComponent>().As<FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot144BonusAnimationComponent>().As<BonusAnimationComponent>()
                .InstancePerLifetimeScope();
        }
    }
}
