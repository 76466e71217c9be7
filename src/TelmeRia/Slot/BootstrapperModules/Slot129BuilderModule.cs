/*
 * Configures the container for machine 129 on top of the dynamic game state machine base. It uses
 * a RhombusReelEngineComponent, non-anticipator animation components for regular, bonus, scatter
 * and free spins, a sticky-wild helper and a progress panel. The scatter ids from Slot129Constants
 * drive the landing animator, the landed-icon component and the draw order. Icon 22 appears in
 * both the sticky-wild helper and the draw order. Every service is created once per lifetime
 * scope.
 */
using Autofac;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Service.SlotParams;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot122;
using TelmeRia.Slot.Slot.Slot129;
using TelmeRia.Slot.Slot.Slot129.NonAnticipator;
using TelmeRia.Slot.Slot.Slot129.ProgressPanel;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using MinigameEngine.Common;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Service.RNG;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot129BuilderModule : DynamicGameStateMachineBuilderModule
    {
    protected override void Load(ContainerBuilder builder)
        {
            // The base registrations run first, so the registrations below for the same services
            // become the defaults.
            base.Load(builder);
            
            builder.RegisterType<Slot129SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();

            builder.RegisterType<RightIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            
            // The reel height comes from Slot129Constants, and the offset calculator is created
            // with each engine instead of being resolved from the container.
            builder.Register(c => new RhombusReelEngineComponent(Slot129Constants.ReelsHeight, new RhombusReelEngineOffsetCalculator(), true))
                .As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<FooterWithTotalWinComponent>()
                .As<FooterComponent>().InstancePerLifetimeScope();
            
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();
            
            // The only ILandingAnimator registered in this module; false and the scatter id array
            // are passed straight to the constructor.
            builder
                .Register(c => new BaseSingleLandingAnimationComponent<Slot129ScatterLandingAnimator>(
                    false, Slot129Constants.ScatterIconIds.ToArray())).As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            
            // Each animation base type is mapped to a non-anticipator variant, and the container
            // builds all four of them.
            builder.RegisterType<NonAnticipatorRegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<NonAnticipatorBonusAnimationComponent>().As<BonusAnimationComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<NonAnticipatorScatterAnimationComponent>().As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<NonAnticipatorFreespinAnimationComponent>().As<FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();
            
            // The start-bonus behaviour comes from the Slot122 namespace.
            builder.RegisterType<Slot122StartBonusComponent>().As<StartBonusComponent>().InstancePerLifetimeScope();

            // Icon 22 is the sticky-wild id here and is also passed to
            // StickyIconsDrawOrderComponent below, so the two values go together.
            builder.Register(c => new Slot129StickyWildHelper(22))
                .As<BaseStickyWildHelper>().InstancePerLifetimeScope();
            
            // The view gets the event aggregator and ids 16 and 17; the panel below resolves this
            // same view from the scope and receives only 16, which matches the view's first id.
            builder.Register(c => new Slot129ProgressPanelView(c.Resolve<IEventAggregator>(), 16,
                    17))
                .InstancePerLifetimeScope();

            builder.Register(c => new Slot129ProgressPanel(c.Resolve<Slot129ProgressPanelView>(), new List<int>
                {
                    16
                }))
                .InstancePerLifetimeScope();

            // ISlotBonus resolves to NullSlotBonus for this machine.
            builder.RegisterType<NullSlotBonus>().As<ISlotBonus>().InstancePerLifetimeScope();

            builder.RegisterType<Slot129ProgressPanelComponent>().InstancePerLifetimeScope();
            
            // Uses the same scatter ids as the landing animator above.
            builder
                .Register(c =>
                    new LandedIconComponent(Slot129Constants.ScatterIconIds,
                        "anim",
                        "anticipation"))
                .InstancePerLifetimeScope();

            // The draw order takes the scatter ids together with sticky-wild icon 22.
            builder.Register(c => new StickyIconsDrawOrderComponent(Slot129Constants.ScatterIconIds,
                                new[]
                                {
                                    22
                                }))
                                .InstancePerLifetimeScope();
            
            // Registered by type, so its constructor arguments are resolved from the container
            // rather than passed in explicitly.
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope()
                ;
            
            builder.RegisterType<Slot129StickyWildComponent>().InstancePerLifetimeScope();
            
            builder.Register(c => new AlternativeFreeSpinsBgSoundComponent("reels_spin_0")).InstancePerLifetimeScope();

            // Resolving IProviderFactory in this scope returns the Game129 factory.
            builder.RegisterType<Game129NetAPIProviderFactory>().As<IProviderFactory>().InstancePerLifetimeScope();
            
            builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
            
            builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
        }
    }
}
