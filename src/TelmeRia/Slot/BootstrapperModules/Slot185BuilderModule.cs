/*
 * Registers slot machine 185 in the Autofac container on top of the inherited module's
 * registrations. It loads a Slot163Config keyed by id 185 and drives the game with the Slot163
 * state machine over SpinResponse. It then binds 185-specific animations, a farm market, and a
 * puzzle progress feature whose panel, view, counter and bonus are separate registrations. All
 * registrations are InstancePerLifetimeScope, so the panel, view and counter it builds are the
 * same objects the other components resolve in that scope. Icon ids for the landing components
 * come from the loaded config when first resolved.
 */
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.Components.DrawOrder;
using TelmeRia.Shared.Slot.Components.PuzzleFeature;
using TelmeRia.Shared.Slot.Components.PuzzleFeature.Panel;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.Slot.Slot163.StateMachine;
using TelmeRia.Slot.Slot.Slot185;
using TelmeRia.Slot.Slot.Slot185.FarmMarket;
using TelmeRia.Slot.Slot.Slot185.FarmMarket.Animations;
using TelmeRia.Slot.Slot.Slot185.FarmMarket.Market;
using TelmeRia.Slot.Slot.Slot185.Progress;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.SlotCommon.Slot163;
using TelmeRia.Slot.SlotMarket;
using Monosyne;
using Slots.Common;
using Slots.Common.StagesBase;
using System.Collections.Generic;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot185BuilderModule : DynamicGameStateMachineBuilderModule
    {
        /// <summary>
        /// Key passed to LoadCustomConfig.
        /// </summary>
        private int MachineId => 185;

        protected override void Load(ContainerBuilder builder)
        {
            // Registrations after this call win over any base registration of the same service.
            base.Load(builder);

            builder.RegisterType<Slot185SlotParams>()
                .As<IGraphicsSlotParams>()
                .AsSelf()
                .InstancePerLifetimeScope();

            // SymbolIconModelComponent replaces the default icon model service.
            builder.RegisterType<SymbolIconModelComponent>()
                .As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ReferenceAnticipatorsActivatorComponent>().As<AnticipatorsActivatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<GameConfigIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            // Resolving either ISlotMarketRequestHelper or the concrete type yields one scoped
            // instance.
            builder.RegisterType<Slot185RequestHelperComponent>().As<ISlotMarketRequestHelper>().AsSelf().InstancePerLifetimeScope();
            // Scoped counter, which the progress panel registration below resolves as the same
            // instance.
            builder.RegisterType<Slot185ProgressCounter>().InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<AdditionalFreeSpinsBgComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot185FarmMarketComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FreeSpinsAfterBonusComponent>().InstancePerLifetimeScope();
            builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();

            // Machine-specific animation components, each bound to its shared base type.
            builder.RegisterType<Slot185ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot185RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot185FreeSpinAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot185BonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();

            // Config type is Slot163Config but keyed by 185, and it is loaded once per scope.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot163Config>(MachineId))
                .AsSelf()
                .InstancePerLifetimeScope();

            // Start bonus constructed with the flag true.
            builder.Register(c => new ProgressiveStateMachineStartBonusComponent(true))
                .As<StartBonusComponent>()
                .InstancePerLifetimeScope();

            // Registered under its own type with the sound key "reels_spin_0".
            builder.Register(c => new AlternativeFreeSpinsBgSoundComponent("reels_spin_0"))
                .InstancePerLifetimeScope();

            // Given a new empty list of icon ids.
            builder.Register(c => new UpperOrderedIconsDrawOrderComponent(new List<int>()))
                .InstancePerLifetimeScope();

            // Two fixed vectors, (-40, -10) and (1.12, 1.12), are passed to ScaleComponent.
            builder.Register(c => new ScaleComponent(
                                new Vector2D(-40f, -10),
                       new Vector2D(1.12f, 1.12f)))
                .InstancePerLifetimeScope();

            // Game logic is the Slot163 state machine specialized on SpinResponse, exposed as
            // BaseGameLogicComponent.
            builder.Register(c => new CustomGameStateMachineComponent<Slot163GameStateMachine<SpinResponse>>())
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();

            // Puzzle feature services: the panel component, its view and the activation factory.
            builder.RegisterType<Slot185PuzzleProgressPanelComponent>().As<PuzzleProgressPanelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot185ProgressPanelView>().InstancePerLifetimeScope();
            builder.RegisterType<Slot185FeatureActivationFactory>().As<IPuzzleFeatureActivationFactory>().InstancePerLifetimeScope();

            // Bonus id 31 is set by WithBonusId and the bonus is exposed as ISlotBonus.
            builder.Register(c => new PuzzleProgressBonus(
                    c.Resolve<IStageHolder>(),
                     c.Resolve<IEventAggregator>())
                    .WithBonusId(31))
                .As<ISlotBonus>()
                .InstancePerLifetimeScope();

            // Arguments are the scoped view, the state provider, an empty list, 0, the scoped
            // counter and 2, and the panel is exposed as PuzzleProgressPanel.
            builder.Register(c => new Slot185ProgressPanel(
                    c.Resolve<Slot185ProgressPanelView>(),
                    c.Resolve<ISlotStateProvider>(),
                    new List<int>(),
                    0,
                    c.Resolve<Slot185ProgressCounter>(), 2))
                .As<PuzzleProgressPanel>()
                .InstancePerLifetimeScope();

            // Takes the progressive ids from Slot185Constants, the scoped config and the value 50.
            builder.Register(c => new Slot185JackpotComponent(
                    Slot185Constants.JackpotProgressiveIds,
                    c.Resolve<Slot163Config>(), 50))
                .InstancePerLifetimeScope();

            // The list holds the scatter, free-spins scatter and progressive icon ids in that
            // order, and it keeps duplicates if the config repeats an id.
            builder.Register(c => new LandedIconComponent(
                    new List<int>
                    {
                        c.Resolve<Slot163Config>().Icons.ScatterIconId,
                        c.Resolve<Slot163Config>().Icons.FreeSpinsScatterIconId,
                        c.Resolve<Slot163Config>().Icons.ProgressiveIconId
                    },
                    "anim", "anticipation"))
                .InstancePerLifetimeScope();

            // Constructed with false, 3 and the array {0,1,1,1,0}, animating only the scatter
            // icon, and exposed as ILandingAnimator.
            builder.Register(c => new ParametricSingleLandingAnimationComponent<ParametricLandingAnimator>(
                    false, 3, new[] { 0, 1, 1, 1, 0 },
                    new[] { c.Resolve<Slot163Config>().Icons.ScatterIconId }))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
        }
    }
}
