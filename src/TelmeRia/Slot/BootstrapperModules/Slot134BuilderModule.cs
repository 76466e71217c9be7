/*
 * Assembles the Autofac registrations for game sub-type 134 on top of those added by
 * DynamicGameStateMachineBuilderModule. Load calls the base module first and then swaps in
 * game-specific versions of the footer, jackpot helper, icon finders, spin and scatter animations
 * and reel engine. It also adds the sticky-wild, collectible, substitute-wild and wheel-of-fortune
 * parts. Each registration is per lifetime scope, so every consumer inside one scope shares one
 * instance. The shared config object and the icon ids 35 and 36 tie several of these registrations
 * together.
 */
using System.Collections.Generic;
using Autofac;
using TelmeRia.Core;
using TelmeRia.Shared;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.Components.Sounds;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.SlotEventSenders;
using Slots.Common;

using TelmeRia.Slot.Slot.Slot113;
using TelmeRia.Slot.Slot.Slot129;
using TelmeRia.Slot.Slot.Slot134;
using TelmeRia.Slot.Slot.Slot134.Footer;
using TelmeRia.Slot.Slot.Slot134.Collectible;
using TelmeRia.Slot.Slot.Slot134.Jackpot;
using TelmeRia.Slot.Slot.Slot134.Scatter;
using TelmeRia.Slot.Slot.Slot134.StickyWild;
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;
using TelmeRia.Slot.Slot.Slot134.Animation;


namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot134BuilderModule : DynamicGameStateMachineBuilderModule
    {
        /// <summary>
        /// Sub-type id passed to LoadCustomConfig to choose which custom configuration is read into
        /// Slot134Config.
        /// </summary>
        const int GameSubTypeId = 134;

        protected override void Load(ContainerBuilder builder)
        {
            // Runs before the registrations below. When the base has already registered one of
            // these services, Autofac makes the later registration the default.
            base.Load(builder);

            // This is one registration exposed under three services, so within a scope
            // JackpotConfig, IWheelOfFortuneConfig and Slot134Config all resolve to the same
            // loaded object. The wheel-of-fortune bonus below therefore reads this same instance.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot134Config>(GameSubTypeId))
                .As<JackpotConfig>()
                .As<IWheelOfFortuneConfig>()
                .As<Slot134Config>()
                .InstancePerLifetimeScope();

            // Core registrations
            builder.RegisterType<Slot134SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();

            // Footer (UI)
            builder.RegisterType<FooterWithGameStateMachine<Slot134Footer>>().As<FooterComponent>().InstancePerLifetimeScope();

            // Jackpot
            builder.RegisterType<Slot134JackpotHelper>().As<IJackpotHelper>().As<IBaseJackpotHelper>().InstancePerLifetimeScope();

            // Graphics
            builder.RegisterType<Slot134GameConfigIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot134FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<NoAdditionalPopupEventSenderComponent>().As<PopupEventSenderComponent>().InstancePerLifetimeScope();

            // Substitute
            builder.RegisterType<Slot134IconsInWinLinesFinder>().As<IIconsFinder>().InstancePerLifetimeScope();

            // Component Overrides
            builder.RegisterType<Slot134SubstituteIconsHolder>().As<ISubstituteIconsHolder>().InstancePerLifetimeScope();
            builder.RegisterType<Slot134RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot134ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            // Autofac fills any constructor parameter of type bool with true, matching by type
            // rather than by name.
            builder.RegisterType<ReelEngineComponent>().As<ReelEngineComponentBase>()
                .WithParameter(new TypedParameter(typeof(bool), true))
                .InstancePerLifetimeScope();
            builder.Register(c => new Slot134StickyWildHelper(35)).As<BaseStickyWildHelper>().InstancePerLifetimeScope();
            // Registered without As, so these components can only be resolved by their own
            // concrete type.
            builder.RegisterType<Slot134JackpotComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CustomAnticipatorsReelSoundModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot134WheelOfFortuneComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot134CollectibleComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot134StickyWildComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot134SubstituteWildComponent>().InstancePerLifetimeScope();

            builder.Register(c => new StartSlotPopupComponent("start")).InstancePerLifetimeScope();
            // Reuses the anticipator component from the Slot113 namespace, constructed with icon
            // id 13.
            builder.Register(c => new Slot113AnticipatorIconComponent(new[] { 13 })).InstancePerLifetimeScope();
            builder.Register(c => new AlternativeFreeSpinsBgSoundComponent(new[] { "reels_spin_0" }))
                .InstancePerLifetimeScope();
            builder.Register(c => new Slot134CollectibleHelper(36)).InstancePerLifetimeScope();
            // The lambda builds the bonus by hand, applies the minigame ids from Slot134Constants,
            // and casts the result of WithIds back to Slot134WheelOfFortuneBonus, which is the
            // type this registration exposes.
            builder.Register(c => new Slot134WheelOfFortuneBonus(c.Resolve<IEventAggregator>(), c.Resolve<IWheelOfFortuneConfig>()).WithIds(Slot134Constants.Minigames) as Slot134WheelOfFortuneBonus).InstancePerLifetimeScope();
            // The array repeats the values 35 and 36 passed to Slot134StickyWildHelper and
            // Slot134CollectibleHelper above.
            builder.Register(c => new StickyIconsDrawOrderComponent(
                    new List<int>() { 1, 18 },
                    new[] { 35, 36 })
                ).InstancePerLifetimeScope();
        }
    }
}
