/*
 * Registers machine 140's components in Autofac on top of the dynamic game-state-machine base
 * module. Much of it reuses machine 129's parts: constants, progress panel, sticky wild, scatter
 * landing animator and network provider factory. Machine-specific pieces are the scale, graphics
 * params, progress panel view and bonus starter. Base registrations load first, so any service
 * registered again here replaces the base one when it is resolved singly. Every registration is
 * per lifetime scope, so all consumers in one scope share one instance.
 */
using System.Collections.Generic;
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot129;
using TelmeRia.Slot.Slot.Slot129.NonAnticipator;
using TelmeRia.Slot.Slot.Slot129.ProgressPanel;
using TelmeRia.Slot.Slot.Slot140;
using TelmeRia.Slot.SlotCommon;
using Slots.Common;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot140BuilderModule : DynamicGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // This must run first because Autofac resolves a single service from its last
            // registration, so the replacements below only win if they come after the base ones.
            base.Load(builder);

            // The offset (-32, 5) and the uniform 1.09 scale are fixed constants here rather than
            // read from config.
            builder.Register(c =>
                new ScaleComponent(new Monosyne.Vector2D(-32, 5), new Monosyne.Vector2D(1.09f, 1.09f))
            ).InstancePerLifetimeScope();
            // The 22 here is the same value given to the int parameter of Slot129StickyWildHelper
            // at the end of this method, so a change to one is not picked up by the other.
            builder.Register(c =>
                new StickyIconsDrawOrderComponent(Slot129Constants.ScatterIconIds, new[] { 22 })
            ).InstancePerLifetimeScope();
            builder.Register(c =>
                new LandedIconComponent(Slot129Constants.ScatterIconIds, "anim", new[] { "anticipation" })
            ).InstancePerLifetimeScope();

            // Registered under its own type so the panel on the next line can resolve it. Being
            // per scope, Slot129ProgressPanel and any other consumer in that scope receive the
            // same view instance.
            builder.Register(c => new Slot140ProgressPanelView(c.Resolve<IEventAggregator>(), 16, 17))
                .InstancePerLifetimeScope();
            // The 16 in this list also appears as the first number passed to the view above.
            builder.Register(c => new Slot129ProgressPanel(c.Resolve<Slot140ProgressPanelView>(), new List<int>() { 16 }))
                .InstancePerLifetimeScope();

            // Registered only as ReelEngineComponentBase, which replaces the base engine. Because
            // As<> drops the self-registration, resolving RhombusReelEngineComponent by its
            // concrete type finds nothing.
            builder.Register(c => new RhombusReelEngineComponent(
                    Slot129Constants.ReelsHeight, new RhombusReelEngineOffsetCalculator(), true))
                .As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();

            builder.Register(c => new AlternativeFreeSpinsBgSoundComponent(new[] { "reels_spin_0" }))
                .InstancePerLifetimeScope();

            // Exposed only as ILandingAnimator, built from the machine 129 scatter icon ids.
            builder.Register(c => new BaseSingleLandingAnimationComponent<Slot129ScatterLandingAnimator>(false,
                Slot129Constants.ScatterIconIds.ToArray())).As<ILandingAnimator>().InstancePerLifetimeScope();


            #region Register

            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot129StickyWildComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot129ProgressPanelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();

            // From here on, each As<> type is what consumers request and the registered class is
            // what they receive, replacing the base module's choice for that service.
            builder.RegisterType<Slot140Params>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<NullSlotBonus>().As<ISlotBonus>().InstancePerLifetimeScope();
            builder.RegisterType<RightIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Game129NetAPIProviderFactory>().As<IProviderFactory>().InstancePerLifetimeScope();
            builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot140StartBonusComponent>().As<StartBonusComponent>().InstancePerLifetimeScope();

            builder.RegisterType<NonAnticipatorRegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<NonAnticipatorFreespinAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<NonAnticipatorScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<NonAnticipatorBonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();
            
            // TypedParameter supplies 22 to any int constructor parameter of
            // Slot129StickyWildHelper, while its other parameters are still resolved from the
            // container.
            builder.RegisterType<Slot129StickyWildHelper>().As<BaseStickyWildHelper>()
                .WithParameter(new TypedParameter(typeof(int), 22)).InstancePerLifetimeScope();

            #endregion

        }
    }
}
