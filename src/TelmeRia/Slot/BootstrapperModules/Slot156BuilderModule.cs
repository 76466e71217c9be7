/*
 * Registers a slot game's components in an Autofac container, layered on the registrations of its
 * base module. Most entries map a game-specific type onto a shared base type or interface, so
 * components that depend on that base receive this game's version. Every registration here is per
 * lifetime scope, so within one scope the panels, views, icons finder, substitute icons holder and
 * bonus are single shared instances. The progress panel lambdas resolve their view, finder and
 * holder from the same scope, so those registrations must stay available alongside them.
 */
namespace TelmeRia.Slot.BootstrapperModules
{
    using System.Collections.Generic;
    using Autofac;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Shared.BootstrapperModules;
    using TelmeRia.Shared.Slot.Components.DrawOrder;
    using TelmeRia.Slot.Actions.Lines.Animations;
    using TelmeRia.Slot.Components;
    using TelmeRia.Slot.Components.LandingAnimator;
    using TelmeRia.Slot.Components.ProgressPanel;
    using TelmeRia.Slot.EnvironmentComponents;
    using TelmeRia.Slot.Footer;
    using TelmeRia.Slot.SlotCommon;
    using TelmeRia.Slot.SlotCommon.GameStateMachine;
    using TelmeRia.Slot.Slot.Slot122;
    using TelmeRia.Slot.Slot.Slot156;
    using TelmeRia.Slot.Slot.Slot156.BaseGame;
    using TelmeRia.Slot.Slot.Slot156.FreeSpins;
    using TelmeRia.Slot.Slot.Slot134.SubstituteWild;
    using Monosyne;
    using Slots.Common;

    public class Slot156BuilderModule : DynamicGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Runs first so each service registered again below replaces the base registration
            // when it is resolved singly.
            base.Load(builder);

            // Width is left unscaled while height grows by 5 percent, with the scene shifted 18 up
            // the y axis.
            builder.Register(c => new ScaleComponent(new Vector2D(0, 18), new Vector2D(1f, 1.05f)))
                .InstancePerLifetimeScope();
            // Built by a lambda to pass the sound name "fs_bg_sound", and registered only under
            // its own type.
            builder.Register(c => new AlternativeFreeSpinsBgSoundComponent("fs_bg_sound"))
                .InstancePerLifetimeScope();
            // These four are registered only as themselves, so they are resolved by their concrete
            // types.
            builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            // The layout variant takes the place of SlotCenteringComponent for any component that
            // depends on the latter.
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot156SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<Slot156FreespinAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot156ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot156RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot156BonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();
            // The start bonus is reused from the Slot122 game rather than being specific to this
            // game.
            builder.RegisterType<Slot122StartBonusComponent>().As<StartBonusComponent>().InstancePerLifetimeScope();
            // A no-op bonus satisfies ISlotBonus for both progress panel components below.
            builder.RegisterType<NullSlotBonus>().As<ISlotBonus>().InstancePerLifetimeScope();
            // The finder and holder are exposed only through their interfaces; the panel lambdas
            // below resolve them that way.
            builder.RegisterType<Slot156IconsFinder>().As<IIconsFinder>().InstancePerLifetimeScope();
            builder.RegisterType<Slot156BaseGameSubstituteIconsHolder>().As<ISubstituteIconsHolder>().InstancePerLifetimeScope();
            // The state machine is constructed without container arguments, closed over
            // SpinResponse, and exposed as BaseGameLogicComponent.
            builder.Register(c => new CustomGameStateMachineComponent<Slot156GameStateMachine<SpinResponse>>()).As<BaseGameLogicComponent>().InstancePerLifetimeScope();
            // Icon id 12 drives the base game panel; the view is taken from the container.
            builder.Register(c => new Slot156BaseGameProgressPanel(c.Resolve<Slot156BaseGameProgressPanelView>(), new List<int>{12},
                    c.Resolve<IIconsFinder>(), c.Resolve<ISubstituteIconsHolder>())).InstancePerLifetimeScope();
            // Unlike the base game panel, this one tracks only ScatterFreeSpinId and takes no
            // substitute icons holder; its view comes from the named registration further down.
            builder.Register(c => new Slot156FreeSpinProgressPanel(c.Resolve<Slot156ProgressPanelViewBase>(), new List<int>{Slot156Helper.ScatterFreeSpinId},
                 c.Resolve<IIconsFinder>())).InstancePerLifetimeScope();
            // Registered as its own type so the base game panel lambda can resolve it, giving one
            // view per scope.
            builder.RegisterType<Slot156BaseGameProgressPanelView>().InstancePerLifetimeScope();
            // The free spin view is named "progress_bar_fs" and is resolved as the base view type
            // by the free spin panel.
            builder.Register(c => new Slot156ProgressPanelViewBase(c.Resolve<IEventAggregator>()).WithName("progress_bar_fs")).InstancePerLifetimeScope();
            // Listed order of ids 29, 28, 27 and 13 sets their draw order above other icons.
            builder.Register(c => new UpperOrderedIconsDrawOrderComponent(new List<int>{29, 28, 27, 13}))
                .InstancePerLifetimeScope();
            // WithId returns the base type, so the cast restores the concrete type; ids 5 and 4
            // separate the two panels.
            builder.Register(c => new Slot156FreeSpinProgressPanelComponent(c.Resolve<Slot156FreeSpinProgressPanel>(), c.Resolve<ISlotBonus>())
                    .WithId(5) as Slot156FreeSpinProgressPanelComponent)
                .InstancePerLifetimeScope();
            // Resolves the same scoped ISlotBonus instance as the free spin panel component, so
            // both share one NullSlotBonus.
            builder.Register(c => new Slot156BaseGameProgressPanelComponent(c.Resolve<Slot156BaseGameProgressPanel>(), c.Resolve<ISlotBonus>())
                    .WithId(4) as Slot156BaseGameProgressPanelComponent)
                .InstancePerLifetimeScope();
            // These icons play "anim" on landing and "anticipation" while waiting.
            builder.Register(c => new LandedIconComponent(new List<int>
                    {1, 13, 12, Slot156Helper.ScatterFreeSpinId}, "anim", "anticipation"))
                .InstancePerLifetimeScope();
            // Three ILandingAnimator registrations coexist; resolving IEnumerable gets all, a
            // single resolve gets only the last.
            builder.Register(c =>
                    new ParametricSingleLandingAnimationComponent<ParametricLandingAnimator>(false, 1,
                        maxIconOnReel: new[] {1, 1, 1, 1, 1},
                        iconsIds: new[] {12, Slot156Helper.ScatterFreeSpinId}))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            // The second animator covers only icon 13; maxIconOnReel is omitted, so the
            // constructor's default for that parameter applies.
            builder.Register(c =>
                    new ParametricSingleLandingAnimationComponent<ParametricLandingAnimator>(false, 1, iconsIds: new[] {13}))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            // The third animator covers icon 1, passes 3 where the others pass 1, and its per-reel
            // array holds 0 for the first and last of the five entries.
            builder.Register(c =>
                    new ParametricSingleLandingAnimationComponent<ParametricLandingAnimator>(false, 3,
                        maxIconOnReel: new[] {0, 1, 1, 1, 0},
                        iconsIds: new[] {1}))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
        }
    }
}
