/*
 * Registers the components for machine 146 in an Autofac container, on top of the base
 * state-machine registrations, and centres them on an expandable reel. Within a lifetime scope,
 * one IExpandableReelOperation, one IExpandableReelScaleBgComponent, one IExpandableReelAnimation
 * and one IReelsEffect are created and shared. The reel engine and the regular-spin, scatter and
 * free-spin animation components all use those shared instances. Scatter landing behaviour is
 * keyed on the first scatter icon in the registered IGraphicsSlotParams. The animation components
 * receive the landing animators as an IList<ILandingAnimator>.
 */
using System.Collections.Generic;
using Autofac;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.ReelsEffects;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.Slot.Slot135.ReferenceAnimation;
using TelmeRia.Slot.Slot.Slot146;
using TelmeRia.Slot.Slot.Slot146.ExpandableReel;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using RegularSpinAnimationComponent = TelmeRia.Slot.Actions.Lines.Animations.RegularSpinAnimationComponent;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Actions.NoWinLines.Animations;
using TelmeRia.Slot.Actions.NoWinLines;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Shared.Slot.SlotEventSenders;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Builder module for 146 machine
    /// </summary>
    public class Slot146BuilderModule : DynamicGameStateMachineBuilderModule
    {
        /// <summary>
        /// Load machine specific dependencies
        /// </summary>
        /// <param name="builder">Container builder</param>
        protected override void Load(ContainerBuilder builder)
        {
            // Runs first so that any service re-registered below replaces the base module's
            // default, because Autofac resolves a single service from its last registration.
            base.Load(builder);
            // One registration is exposed both as the interface and as its own type, so both
            // resolve to the same instance within a lifetime scope.
            builder.Register(c => new ExpandableReelScaleBgComponent(Slot146Constants.ScaleFactor, 500, 2)).As<IExpandableReelScaleBgComponent>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<ExpandableReelOperation>().As<IExpandableReelOperation>().InstancePerLifetimeScope();
            builder.Register(c => new Slot146ReferenceObjectActivator(new AnimationNameConvention())).As<IReferenceObjectActivator>().InstancePerLifetimeScope();
            builder.RegisterType<ReferenceFlyingAnimationComponent>().InstancePerLifetimeScope();
            // Takes the flying-animation instance from the registration just above, and shares it
            // with anything else in the same scope that resolves that type.
            builder.Register(c => new ExpandebleReelAnimation(c.Resolve<ReferenceFlyingAnimationComponent>(), 4, 2400, 4)).As<IExpandableReelAnimation>().AsSelf().InstancePerLifetimeScope();
            builder.Register(c => new ShakeEffectBackgroundComponent(50, 2400, 5, null)).As<IReelsEffect>().AsSelf().InstancePerLifetimeScope();
            builder.Register(c => new AlternativeAutoSpinsSoundComponent("reels_spin_0", "reels_spin_1")).InstancePerLifetimeScope();
            builder.RegisterType<Slot146RandomMultiplierComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot146FooterComponent>().As<FooterComponent>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot146SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<RightIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            // Receives the same scoped IExpandableReelOperation that the three animation
            // components below receive, so the reel engine and the animations act on one shared
            // operation.
            builder.Register(c => new ExpandableReelReelEngineComponent(c.Resolve<IExpandableReelOperation>(), 4, 50, true)).As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            // Reads ScatterIcons[0] from the IGraphicsSlotParams registered above, so the slot
            // params must list at least one scatter icon or resolving this component fails. Only
            // that single icon index is passed.
            builder.Register(c => new LandedIconComponent(new List<int> { c.Resolve<IGraphicsSlotParams>().ScatterIcons[0].IconIndex }, "anim", new[] { "anticipation" })).InstancePerLifetimeScope();
            // This is this module's only ILandingAnimator registration. It reaches the animation
            // components through IList<ILandingAnimator>, together with any other registrations
            // for that service.
            builder.Register(c => new BaseSingleLandingAnimationComponent<Slot146ConditionalLandingAnimator>(false, new[] { c.Resolve<IGraphicsSlotParams>().ScatterIcons[0].IconIndex })).As<ILandingAnimator>().InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            
            //Animations
            builder.Register(
                    c => new Slot146RegularSpinAnimationComponent(c.Resolve<IList<ILandingAnimator>>(),
                        c.Resolve<IExpandableReelScaleBgComponent>(), c.Resolve<IExpandableReelAnimation>(),
                        c.Resolve<IExpandableReelOperation>(),
                        c.Resolve<IReelsEffect>(), 4, 14, 900, 150, 50)).As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            // Built with the same dependencies and the same numeric arguments as the regular-spin
            // component above. Each of the three is configured separately, so changing an argument
            // in one does not reach the others.
            builder.Register(
                    c => new Slot146ScatterAnimationComponent(c.Resolve<IList<ILandingAnimator>>(),
                        c.Resolve<IExpandableReelScaleBgComponent>(), c.Resolve<IExpandableReelAnimation>(),
                        c.Resolve<IExpandableReelOperation>(),
                        c.Resolve<IReelsEffect>(), 4, 14, 900, 150, 50)).As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.Register(
                    c => new Slot146FreeSpinsAnimationComponent(c.Resolve<IList<ILandingAnimator>>(),
                        c.Resolve<IExpandableReelScaleBgComponent>(), c.Resolve<IExpandableReelAnimation>(),
                        c.Resolve<IExpandableReelOperation>(),
                        c.Resolve<IReelsEffect>(), 4, 14, 900, 150, 50)).As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
            // Replaces the bonus animation service with the no-win-lines variant.
            builder.RegisterType<NoWinLinesBonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();
        }
    }
}
