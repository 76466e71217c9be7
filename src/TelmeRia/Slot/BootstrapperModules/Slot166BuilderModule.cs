/*
 * Configures the dependency container for a slot game built on the dynamic state machine base. It
 * adds params, jackpot, a progress mini game and panel, collapse and wild animations, draw order,
 * landing animators and event senders. All services are per lifetime scope. Lambda registrations
 * either pass fixed constructor arguments or resolve shared scoped services such as the event
 * aggregator and the boost component. Some service types are registered more than once:
 * ILandingAnimator four times and PopupEventSenderComponent twice. A single resolve of such a type
 * returns the last registration, while an IEnumerable resolve returns all of them.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.Components.DrawOrder;
using TelmeRia.Shared.Slot.Components.Sounds;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.ProgressPanel.IconsFinders;
using TelmeRia.Slot.Components.ReferenceAnimation;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.Slot.Slot144;
using TelmeRia.Slot.Slot.Slot152;
using TelmeRia.Slot.Slot.Slot154.Animation;
using TelmeRia.Slot.Slot.Slot166;
using TelmeRia.Slot.Slot.Slot166.Jackpot;
using TelmeRia.Slot.Slot.Slot166.Progress;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot166;
using Monosyne;
using Slots.Common;
using Slots.Common.Utils;
using System.Collections.Generic;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Only Load is overridden, so all other behaviour comes from the dynamic game state machine
    /// base module.
    /// </summary>
    public class Slot166BuilderModule : DynamicGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // This runs first so that every As<T>() below is registered after the inherited one
            // and, under Autofac's last-wins rule, becomes the default.
            base.Load(builder);

            // TypedParameter supplies false for the constructor's bool parameter and Autofac fills
            // the rest; the slot 164 module passes true directly instead.
            builder.RegisterType<ProgressiveStateMachineStartBonusComponent>().As<StartBonusComponent>().WithParameter(TypedParameter.From<bool>(false)).InstancePerLifetimeScope();

            builder.RegisterType<Slot166SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<ReferenceAnticipatorsActivatorComponent>().As<AnticipatorsActivatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();

            builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.Register(c => new ScaleComponent(new Vector2D(-20f, 3f), new Vector2D(1.1f, 1.1f))).InstancePerLifetimeScope();

            // A single registration serves both IBigMegaWinLocker and the concrete type, so within
            // a scope both resolve to the same locker instance.
            builder.RegisterType<Slot166ProgressLocker>().As<IBigMegaWinLocker>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            // The two integers are fixed constructor arguments, so changing them means editing
            // this registration.
            builder.Register(c => new Slot166JackpotHelper(10, 8)).InstancePerLifetimeScope();
            builder.RegisterType<Slot166JackpotComponent>().InstancePerLifetimeScope();
            // The typed parameter binds the constructor's IList<int> parameter to the bonus icon
            // list, and the container supplies the other dependencies.
            builder.RegisterType<Slot166QuickHitAnimationComponent>().WithParameter(TypedParameter.From<IList<int>>(Slot166Constants.BonusIcons)).InstancePerLifetimeScope();
            builder.Register(c => new AlternativeFreeSpinsBgSoundComponent(new string[] { "reels_spin_0" })).InstancePerLifetimeScope();

            builder.RegisterType<AdditionalFreeSpinsBgComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot144CollapseIconsComponent>().InstancePerLifetimeScope();
            // The four integers go straight into the constructor; a new instance is created once
            // per lifetime scope.
            builder.Register(c => new Slot144WildIconAnimationComponent(15,
                                                                        1541,
                                                                        14,
                                                                        1000)).InstancePerLifetimeScope();
            builder.RegisterType<CustomAnticipatorsReelSoundModelComponent>().InstancePerLifetimeScope();
            builder.Register(c => new ReferenceFliyngAnimationComponent(new ReferenceObjectActivator(new AnimationNameConvention()))).InstancePerLifetimeScope();
            builder.RegisterType<Slot166BoostComponent>().InstancePerLifetimeScope();
            // The mini game is built with the scope's IEventAggregator and Slot166BoostComponent,
            // so it shares the boost component registered just above. WithIds configures it with
            // the progressive mini game ids. The as cast restores the concrete type for AsSelf,
            // and it would yield null if WithIds returned any other type.
            builder.Register(c => new Slot166ProgressMiniGame(c.Resolve<IEventAggregator>(), c.Resolve<Slot166BoostComponent>()).WithIds(Slot166Constants.ProgressiveMiniGames) as Slot166ProgressMiniGame).AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot166ProgressPanelView>().InstancePerLifetimeScope();
            // RandomIconsFinder is exposed only through IProgressIconsFinder, so consumers in the
            // scope receive it through that interface.
            builder.RegisterType<RandomIconsFinder>().As<IProgressIconsFinder>().InstancePerLifetimeScope();
            builder.RegisterType<Slot166ProgressPanel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot166ProgressPanelComponent>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot166ProgressMapComponent>().InstancePerLifetimeScope();
            // The list is passed in the order written, 2, 3, 1, 0, so reordering the numbers
            // changes the input the component receives.
            builder.Register(c => new UpperOrderedIconsDrawOrderComponent(new List<int>() { 2, 3, 1, 0 })).InstancePerLifetimeScope();
            builder.Register(c => new LandedIconComponent(Slot166Constants.LandingIcons, "anim", new string[] { "anticipation" })).InstancePerLifetimeScope();

            // Four ILandingAnimator registrations follow. A collection resolve returns all of them
            // in registration order, while a single resolve gets the wild animator registered
            // last. Here new int[1] is a one-element array holding 0, unlike the explicit {1},
            // {21} and {15} arrays that follow.
            builder.Register(c => new BaseSingleLandingAnimationComponent<Slot144BonusLandingAnimator>(false, new int[1])).As<ILandingAnimator>().InstancePerLifetimeScope();
            builder.Register(c => new BaseSingleLandingAnimationComponent<Slot144ScatterLandingAnimator>(false, new int[] { 1 })).As<ILandingAnimator>().InstancePerLifetimeScope();
            builder.Register(c => new BaseSingleLandingAnimationComponent<Slot144BonusLandingAnimator>(false, new int[] { 21 })).As<ILandingAnimator>().InstancePerLifetimeScope();
            builder.Register(c => new BaseSingleLandingAnimationComponent<Slot144WildLandingAnimator>(false, new int[] { 15 })).As<ILandingAnimator>().InstancePerLifetimeScope();

            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();

            #region Animations

            // Each of these replaces an inherited animation service with an implementation from
            // the Slot144 or Slot154 namespaces.
            builder.RegisterType<Slot144ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot154RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot144FreeSpinAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot154BonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();

            #endregion

            builder.RegisterType<FooterEventSenderComponent>().InstancePerLifetimeScope();
            // This and the next line both expose PopupEventSenderComponent, so a single resolve
            // gets the later one and a collection resolve yields two instances.
            builder.RegisterType<Slot152ProgressPopupEventSenderComponent>().As<PopupEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot152ProgressPopupEventSenderComponent>().As<PopupEventSenderComponent>().InstancePerLifetimeScope();
        }
    }
}
