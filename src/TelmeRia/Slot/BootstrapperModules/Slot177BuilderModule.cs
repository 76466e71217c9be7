/*
 * Configures the Autofac container for machine 177 on top of the dynamic game state machine setup
 * that the base module provides. Most registrations map a Slot177-specific or layout-specific
 * class onto a shared base type or interface, so code asking for the general type receives this
 * machine's variant. Every registration is InstancePerLifetimeScope, so components resolved in the
 * same scope share one instance. The machine's config and constant id lists are fed in when
 * objects are built.
 */
namespace TelmeRia.Slot.BootstrapperModules
{
    using System.Collections.Generic;
    using Autofac;
    using TelmeRia.Shared;
    using TelmeRia.Shared.BootstrapperModules;
    using TelmeRia.Shared.Slot.Components.Sounds;
    using TelmeRia.Shared.Slot.EnvironmentComponents;
    using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;
    using TelmeRia.Slot.Components;
    using TelmeRia.Slot.Components.LandingAnimator;
    using TelmeRia.Slot.EnvironmentComponents;
    using TelmeRia.Slot.ExtraWinsComponents;
    using TelmeRia.Slot.Slot.Slot134.Scatter;
    using TelmeRia.Slot.Slot.Slot134.SubstituteWild;
    using TelmeRia.Slot.Slot.Slot177;
    using TelmeRia.Slot.Slot.Slot177.Animations;
    using TelmeRia.Slot.Slot.Slot177.BigMegaWin;
    using TelmeRia.Slot.Slot.Slot177.Jackpot;
    using TelmeRia.Slot.Slot.Slot177.Scatter;
    using TelmeRia.Slot.SlotCommon;
    using TelmeRia.Slot.Actions.Lines.Animations;
    using TelmeRia.Slot.Footer;

    public class Slot177BuilderModule : DynamicGameStateMachineBuilderModule
    {
        /// <summary>
        /// Read by the config lambda below when it runs at resolve time, not when the module loads.
        /// </summary>
        private int MachineId = 177;

        protected override void Load(ContainerBuilder builder)
        {
            // Runs first so that, for any service the base also registers, the registration added
            // here wins a single resolve, because Autofac uses the last registration for a
            // service.
            base.Load(builder);

            builder.RegisterType<Slot177SlotParams>()
                .As<IGraphicsSlotParams>()
                .AsSelf()
                .InstancePerLifetimeScope();
            // Loaded once per lifetime scope on first resolve, and the same object serves requests
            // for both IWheelOfFortuneConfig and Slot177Config.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot177Config>(MachineId))
                .As<IWheelOfFortuneConfig>()
                .AsSelf()
                .InstancePerLifetimeScope();
            builder.RegisterType<FooterWithTotalWinComponent>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();

            // Built by a lambda with a fixed constructor argument instead of autowiring, and
            // exposed only as the base reel engine type.
            builder.Register(c => new ReelEngineComponent(true))
                .As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();

            builder.RegisterType<SymbolIconModelComponent>()
                .As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();

            //substitute wild
            builder.RegisterType<Slot134SubstituteWildComponent>()
                .InstancePerLifetimeScope();

            // The substitute wild logic reuses Slot134 classes. The finder and holder are
            // reachable only through their interfaces, while the substitute wild component above
            // is resolvable only as its own type.
            builder.RegisterType<Slot134IconsInWinLinesFinder>()
                .As<IIconsFinder>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot134SubstituteIconsHolder>()
                .As<ISubstituteIconsHolder>()
                .InstancePerLifetimeScope();

            // Requests for the shared BigWinComponent and MegaWinComponent types receive these
            // Slot177 subclasses.
            builder.RegisterType<Slot177BigWinComponent>()
                .As<BigWinComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot177MegaWinComponent>()
                .As<MegaWinComponent>()
                .InstancePerLifetimeScope();

            //jackpot 
            builder.RegisterType<Slot177JackpotComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot177JackpotHelper>()
                .As<IMultiIconsJackpotHelper>()
                .InstancePerLifetimeScope();

            builder.RegisterType<TotalWinAnimationComponent>()
                .InstancePerLifetimeScope();


            builder.RegisterType<Slot177ScatterAnimationComponent>()
                   .As<ScatterAnimationComponent>()
                   .InstancePerLifetimeScope();

            builder.RegisterType<Slot177RegularSpinAnimationComponent>()
                .As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot177FreeSpinAnimationComponent>()
                .As<FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            // The TypedParameter fills the constructor parameter of type List<int> with
            // Slot177Constants.MiniGames. Any other parameters are resolved from the container.
            builder.RegisterType<Slot177WheelOfFortuneBonus>()
                .WithParameter(new TypedParameter(typeof(List<int>), Slot177Constants.MiniGames))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot177WheelOfFortuneComponent>()
               .InstancePerLifetimeScope();

            // bonus
            builder.Register(c => new LandedIconComponent(Slot177Constants.ScatterIconIds, "anim", new []{ "anticipation" }))
                .InstancePerLifetimeScope();

            // Landed-icon handling has two registrations: a plain one for the scatter ids and a
            // Slot177 subclass for the jackpot ids. Both use the same animation names.
            builder.Register(c => new Slot177LandedIconComponent(Slot177Constants.JackpotIconIds, "anim", new[] { "anticipation" }))
                .InstancePerLifetimeScope();

            // Four animators are registered under ILandingAnimator, differing only in the second
            // argument. Resolving IEnumerable<ILandingAnimator> yields all four in registration
            // order, while a single resolve returns the last one added.
            builder.Register(c => new BaseSingleLandingAnimationComponent<ConditionalLandingAnimator>(false, 1))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            builder.Register(c => new BaseSingleLandingAnimationComponent<ConditionalLandingAnimator>(false, 14))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            builder.Register(c => new BaseSingleLandingAnimationComponent<ConditionalLandingAnimator>(false, 12))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            builder.Register(c => new BaseSingleLandingAnimationComponent<ConditionalLandingAnimator>(false, 13))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            // Autowired, so its constructor dependencies are taken from the registrations above.
            builder.RegisterType<CompositeLandingAnimatorComponent>()
                .InstancePerLifetimeScope();

            // Built with literal arguments only, so nothing is pulled from the container.
            builder.Register(c => new Slot177IconOnReelComponent(13, "jp_icon_{0}"))
                .InstancePerLifetimeScope();

            builder.Register(c => new AlternativeFreeSpinsBgSoundComponent(new[] { "reels_spin_0" }))
                .InstancePerLifetimeScope();

            // The same id list is passed for both constructor parameters.
            builder.Register(c => new DefaultIconsDrawOrderComponent(Slot177Constants.LandingIconIds, Slot177Constants.LandingIconIds))
                .InstancePerLifetimeScope();

            builder.Register(c => new CustomBackgroundComponent("fs_bg", "default", "show", "respin"))
                .InstancePerLifetimeScope();

            builder.RegisterType<WelcomeSoundComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<RandomSlotSoundsComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<FreeSpinsAfterBonusComponent>()
                .InstancePerLifetimeScope();

            //sound
            builder.RegisterType<CustomAnticipatorsReelSoundModelComponent>()
                .InstancePerLifetimeScope();

            // The layout variant replaces the plain centering component for anything that requests
            // SlotCenteringComponent.
            builder.RegisterType<SlotCenteringComponentLayout>()
                .As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();
        }
    }
}
