/*
 * Configures the dependency-injection container for sub-game 118 by layering its registrations
 * over those of MultiEngineComponentsBuilderModule. Load calls the base first, so under Autofac's
 * last-registration-wins rule each service registered here replaces a base default. Most entries
 * map a Slot118 subclass onto a shared base type so consumers asking for the base get the 118
 * variant. The per-game Slot118Config is loaded once per lifetime scope and feeds the
 * landing-related components.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.CheatArea;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.InnerTickableJackpot;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot118;
using TelmeRia.Slot.Slot.Slot118.Footer;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot118;
using Slots.Common.Utils;
using TypeExtensions = Slots.Common.Utils.TypeExtensions;
using System.Linq;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot118BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// The same index feeds both the landing animator's holder array and the reels touch area's
        /// constructor parameter, so the two stay aligned at 0; changing this value moves both
        /// together.
        /// </summary>
        const int CheatIconHolderIndex = 0;

        /// <summary>
        /// Used as the key for LoadCustomConfig in Load, so a subclass can override it to load
        /// another game's config while keeping all the other registrations.
        /// </summary>
        protected virtual int SubGameId { get { return 118; } }

        protected override void Load(Autofac.ContainerBuilder builder)
        {
            // Must run first: Autofac makes the last registration for a service the default, so
            // everything registered below overrides any base registration of the same service.
            base.Load(builder);

            // Offsets the layout by (0, 45) and keeps the scale at one on both axes.
            builder.Register(c => new ScaleComponent(new Monosyne.Vector2D(0, 45), Monosyne.Vector2D.One))
                .InstancePerLifetimeScope();

            builder.Register(c => PostConstructionFactory.Create<Slot118SlotParams>()).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            // Registered both as ICustomGameConfig and as itself, so the lambdas below can resolve
            // Slot118Config directly and get the same per-scope instance the config manager
            // loaded.
            builder.Register(c => c.Resolve<Shared.ISlotConfigManager>().LoadCustomConfig<Slot118Config>(SubGameId))
                .As<Shared.Slot.Config.ICustomGameConfig>().AsSelf().InstancePerLifetimeScope();

            // ToList gives this component its own list built from the config's icon set, the same
            // set the landing animator below reacts to.
            builder.Register(c =>
                new LandedIconComponent(c.Resolve<Slot118Config>().MixedLandingAnimationIcons.ToList(),
                    "anim", "anticipation"))
                .InstancePerLifetimeScope();

            // Registered as ILandingAnimator and driven by the same MixedLandingAnimationIcons, so
            // landing animation and landed-icon handling cover identical icons.
            builder.Register(c =>
                new BaseLandingAnimationComponent<ConditionalLandingAnimator>(TypeExtensions.GetArray(CheatIconHolderIndex), false,
                    c.Resolve<Slot118Config>().MixedLandingAnimationIcons))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            builder.RegisterType<CompositeLandingAnimatorComponent>()
                .InstancePerLifetimeScope();

            // Consumers that ask for DefaultIconModelComponent receive the non-recreating variant
            // instead.
            builder.RegisterType<IconModelComponentWithoutRecreation>().As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot118IconEnumeratorComponent>().As<IconEnumeratorComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<StartSlotPopupComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<PopupEventSenderComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot118GameZoneManager>()
                .InstancePerLifetimeScope();

            // Both service types resolve to one shared Slot118FooterComponent instance per
            // lifetime scope, not two separate footers.
            builder.RegisterType<Slot118FooterComponent>()
                .As<FooterWithTotalWinComponent>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();

            // TypedParameter supplies the jackpot names to whichever constructor parameter matches
            // their type; other parameters are still resolved from the container.
            builder.RegisterType<InnerTickableJackpotPanelComponent>()
                .WithParameter(TypedParameter.From(Slot118Constants.JackpotNames))
                .As<IJackpotComponent>()
                .InstancePerLifetimeScope();

            // Receives the jackpot icon set the same way, by type match.
            builder.RegisterType<Slot118MiniSlotWinManager>()
                .WithParameter(TypedParameter.From(Slot118Constants.JackpotIcons))
                .InstancePerLifetimeScope();

            builder.RegisterType<RespinExperienceComponent>().As<ExperienceComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot118BonusAnimationComponent>().As<BonusAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot118ScatterAnimationComponent>().As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot118GameStateMachineComponent>().As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();

            // Gets CheatIconHolderIndex, the same index the landing animator uses.
            builder.RegisterType<MultiEngineReelsTouchAreaComponent>().As<ReelsTouchAreaComponent>()
                .WithParameter(TypedParameter.From(CheatIconHolderIndex))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot118FooterEventSenderComponent>().As<FooterEventSenderComponent>()
                .InstancePerLifetimeScope();

            // These helpers are registered only as themselves, so they are reachable only by their
            // concrete type.
            builder.RegisterType<Slot118MiniSlotAnimator>().InstancePerLifetimeScope();
            builder.RegisterType<Slot118MiniSlotsSwitcher>().InstancePerLifetimeScope();

            builder.RegisterType<Slot118LogoAnticipationHelper>().InstancePerLifetimeScope();
            builder.RegisterType<Slot118ReelEngineComponent>().As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot118FreeSpinsBgSoundComponent>().As<AlternativeFreeSpinsBgSoundComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot118ReelSoundModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot118TotalWinAnimationComponent>().As<TotalWinAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot118FreeSpinsAnimationComponent>().As<FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot118RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();
            // Replaces the base spin listener with the 118 state-machine listener, paired with the
            // 118 state machine registered above.
            builder.RegisterType<Slot118GameStateMachineLogicComponentListener>().As<SpinGameLogicComponentListener>()
                .InstancePerLifetimeScope();
        }
    }
}
