/*
 * Registers machine 141's components on top of the multi-engine base module. One custom config is
 * loaded by machine id and serves as the jackpot, wheel-of-fortune and custom game config. The
 * same config is also injected directly into the wheel-of-fortune bonus. The rest replaces base
 * services with machine 141 implementations for reels, landing, spin animations, jackpot, wild
 * reels, denomination and tooltips, and reuses a machine 113 anticipator icon component. All
 * registrations are per lifetime scope and come after the base ones, so they win when a single
 * service is resolved.
 */
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.Components.Sounds;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot113;
using TelmeRia.Slot.Slot.Slot134.Scatter;
using TelmeRia.Slot.Slot.Slot141;
using TelmeRia.Slot.Slot.Slot141.Animation;
using TelmeRia.Slot.Slot.Slot141.Denomination;
using TelmeRia.Slot.Slot.Slot141.Engine;
using TelmeRia.Slot.Slot.Slot141.Jackpot;
using TelmeRia.Slot.Slot.Slot141.Landing;
using TelmeRia.Slot.Slot.Slot141.Providers;
using TelmeRia.Slot.Slot.Slot141.Reels;
using TelmeRia.Slot.Slot.Slot141.Scatter;
using TelmeRia.Slot.Slot.Slot141.WildReel;
using TelmeRia.Slot.SlotCommon;
using Slots.Common;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot141BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Virtual so a derived module can load a different config id while keeping every
        /// registration in this class.
        /// </summary>
        protected virtual int MachineId
        {
            get { return 141; }
        }

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // The config is loaded once per lifetime scope and shared by all four service types.
            // AsSelf is required: once As<> is used, the concrete type is no longer registered,
            // and the wheel-of-fortune bonus below resolves Slot141Config directly.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot141Config>(MachineId))
                .As<JackpotConfig>()
                .As<IWheelOfFortuneConfig>()
                .As<ICustomGameConfig>()
                .AsSelf()
                .InstancePerLifetimeScope();

            builder.Register(c => PostConstructionFactory.Create(() =>
            new Slot141SlotParams())).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<Slot141NetAPIProviderFactory>().As<IProviderFactory>().InstancePerLifetimeScope();
            builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<IconModelComponentWithoutRecreation>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();

            // Landing animator
            builder.Register(
                c => new LandedIconComponent(
                    Slot141Constants.ScatterIcons,
                    "anim",
                    new[] { "anticipation" }))
                .InstancePerLifetimeScope();
            // Limited to the regular-spin engines. Because it is registered as ILandingAnimator,
            // an IEnumerable<ILandingAnimator> resolve sees it alongside any other such
            // registration, while a single resolve returns only the last one.
            builder.Register(c => new BaseLandingAnimationComponent<Slot141GenericIconLandingAnimator>(
                    Slot141Constants.RegularSpinEngines,
                    false,
                    0, 1, 18, 19))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<NoAdditionalPopupEventSenderComponent>().As<PopupEventSenderComponent>().InstancePerLifetimeScope();

            #region Animation

            builder.RegisterType<Slot141RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot141ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot141FreeSpinAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();

            #endregion

            #region Wheel of fortune

            builder.RegisterType<Slot141WheelOfFortuneComponent>().InstancePerLifetimeScope();
            // Built by hand so it receives the Slot141Config registered above together with the
            // fixed minigame set.
            builder.Register(c => new Slot141WheelOfFortuneBonus(
                    c.Resolve<IEventAggregator>(),
                    c.Resolve<Slot141Config>(),
                    Slot141Constants.Minigames))
                .InstancePerLifetimeScope();

            #endregion

            builder.RegisterType<Slot141ReelsSubstituteHelper>().As<IReelsSubstituteHelper>().InstancePerLifetimeScope();
            builder.RegisterType<Slot141GameConfigIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            // Replaces the base reel engine and is reachable only through ReelEngineComponentBase.
            builder.Register(c => new MultiEngineReelEngineComponent(true)).As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CustomAnticipatorsReelSoundModelComponent>().InstancePerLifetimeScope();
            // Machine 113's anticipator icon component is reused here, fed with machine 141's
            // jackpot icon ids.
            builder.Register(c => new Slot113AnticipatorIconComponent(Slot141Constants.JackpotIconIds))
                .InstancePerLifetimeScope();
            builder.Register(c => new AlternativeFreeSpinsBgSoundComponent(new[] { "reels_spin_0" })).InstancePerLifetimeScope();
            // One registration exposed as both interface and concrete type, so both requests in a
            // scope resolve to the same instance.
            builder.RegisterType<Slot141ReelFinder>().As<IReelFinder>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot141EngineHelper>().As<IEngineHelper>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot141WildReelHelper>().As<IWildReelHelper>().InstancePerLifetimeScope();
            builder.RegisterType<Slot141JackpotHelper>().As<IMultiIconsJackpotHelper>().InstancePerLifetimeScope();
            // The remaining components are registered under their own types only, so consumers
            // must request these exact classes.
            builder.RegisterType<Slot141MultiEngineWildReelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot141SlotSwitcher>().InstancePerLifetimeScope();
            builder.RegisterType<Slot141TooltipComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot141DenominationPanelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot141WelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot141MultiEngineJackpotComponent>().InstancePerLifetimeScope();
        }
    }
}
