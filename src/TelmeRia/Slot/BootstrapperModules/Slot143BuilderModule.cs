/*
 * Registers in Autofac the components that make up the Slot143 game, on top of the multi-engine
 * registrations the base module supplies. Most registrations map a Slot143 or specialised type
 * onto a shared base service, so anything that resolves that service gets this slot's version.
 * Every registration yields one instance per lifetime scope. Two expandable-wild operation sets
 * are registered under string keys. The regular and free spin animation components are built by
 * lambdas that pick their set by key and take the whole ILandingAnimator collection, which
 * includes the two parametric landing animators registered at the end.
 */
using System.Collections.Generic;
using ZALVETIA.Common.UI.UIStates;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.Components.DrawOrder;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.ExpandableWilds;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.ButtonsBar.States;
using TelmeRia.Slot.ButtonsBar.States.NavigationStack;
using TelmeRia.Slot.Common;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.DebugScreen.Components;
using TelmeRia.Slot.DebugScreen.UI;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.Slot.Slot143;
using TelmeRia.Slot.Slot.Slot143.Animations;
using TelmeRia.Slot.Slot.Slot143.SlotSwitching;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;
using Autofac;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Tools.Actions.CacheLink;
using Slots.Common.Utils;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot143BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// The registrations and the lambdas that resolve by name both use these constants, so a
        /// rename stays matched on both sides; the string values themselves are never read except
        /// as keys.
        /// </summary>
        private const string RegularSpinsExpandableWildOperationsKey = "RegularSpinsExpandableWildOperationsKey";
        private const string FreeSpinsExpandableWildOperationsKey = "FreeSpinsExpandableWildOperationsKey";

        protected override void Load(ContainerBuilder builder)
        {
            // Base registrations run first because in Autofac the last registration of a service
            // becomes its default, so the As<...> registrations below replace base defaults for
            // the same services.
            base.Load(builder);

            // Built through PostConstructionFactory instead of a plain RegisterType, and exposed
            // only as IGraphicsSlotParams.
            builder.Register(c => PostConstructionFactory.Create(() => new Slot143SlotParams()))
                .As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.Register(c => new LandedIconComponent(Slot143Constants.ScatterIds, "anim",
                    new[] { "anticipation" }))
                .InstancePerLifetimeScope();
            // Resolving AlternativeFreeSpinsBgSoundComponent yields this
            // AlternativeAutoSpinsSoundComponent, so the latter must be assignable to the former
            // or the container fails to build.
            builder.Register(c => new AlternativeAutoSpinsSoundComponent("free_spins_fs", "reels_spin"))
                .As<AlternativeFreeSpinsBgSoundComponent>()
                .InstancePerLifetimeScope();

            // Each RegisterType/As pair swaps in a slot-specific implementation for a base
            // service; none is also AsSelf, so these registrations do not make the concrete types
            // resolvable by their own type.
            builder.RegisterType<Slot143MultiEngineGameStateMachineComponent>().As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<IconModelComponentWithoutRecreation>().As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot143ReelEngineComponent>().As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            builder.RegisterType<Slot143ScatterAnimationComponent>().As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot143PopupEventSenderComponent>().As<PopupEventSenderComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot143IconEnumeratorComponent>().As<IconEnumeratorComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<MultiEngineReelAnticipatorsActivatorComponent>().As<AnticipatorsActivatorComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot143AutoSpinAnimationComponent>().As<SpinGameLogicComponentListener>()
                .InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();

            // Each set is exposed three ways: as itself, under its key, and as plain
            // ExpandableWildOperations. For the unkeyed service, last-registration-wins makes the
            // free spins set the default.
            builder.RegisterType<Slot143RegularSpinsExpandableWildOperations>().AsSelf().As<ExpandableWildOperations>()
                .Named<ExpandableWildOperations>(RegularSpinsExpandableWildOperationsKey).InstancePerLifetimeScope();
            builder.RegisterType<Slot143FreeSpinsExpandableWildOperations>().AsSelf().As<ExpandableWildOperations>()
                .Named<ExpandableWildOperations>(FreeSpinsExpandableWildOperationsKey).InstancePerLifetimeScope();

            // Registered only under their own types, for components that depend on them directly.
            builder.RegisterType<Slot143SwitchingHelper>().InstancePerLifetimeScope();
            builder.RegisterType<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot143FreeSpinsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot143FreeSpinsNudgingComponent>().InstancePerLifetimeScope();

            // The lambda runs at resolve time, so the named sets and landing animators only need
            // to be registered by the time the container is built, not before this line. Autofac
            // fills IList<ILandingAnimator> with every ILandingAnimator registration in
            // registration order.
            builder.Register(c => new Slot143RegularSpinAnimationComponent(
                    c.ResolveNamed<ExpandableWildOperations>(RegularSpinsExpandableWildOperationsKey),
                    c.Resolve<IList<ILandingAnimator>>()))
                .As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.Register(c => new Slot143FreeSpinAnimationComponent(
                    c.ResolveNamed<ExpandableWildOperations>(FreeSpinsExpandableWildOperationsKey),
                    c.Resolve<IList<ILandingAnimator>>()))
                .As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();

            // Exposed only as CommonWildActivatorComponent; the count, the four IconDescr entries
            // and Slot143Constants.WildReels reach the constructor unchanged.
            builder.Register(c => new Slot143WildActivatorComponent(6,
                new List<IconDescr> { new IconDescr(14, 1), new IconDescr(13, 1), new IconDescr(17, 1), new IconDescr(18, 1) },
                1, Slot143Constants.WildReels)).As<CommonWildActivatorComponent>().InstancePerLifetimeScope();
            // The TypedParameter hands this exact list to any constructor parameter of type
            // List<int>, so the ids reach the component in the order written.
            builder.RegisterType<UpperOrderedMultiEngineIconsDrawOrderComponent>().WithParameter(new TypedParameter(typeof(List<int>), new List<int>
            {
                2, 1, 19, 16, 15, 17, 18, 13, 14
            })).InstancePerLifetimeScope();

            // Both animators register as ILandingAnimator without displacing each other, because a
            // collection resolve returns every registration, not only the last; they differ only
            // in the array, count and id arguments.
            builder.Register(c =>
                    new ParametricLandingAnimationComponent<ParametricLandingAnimator>
                    (0.GetArray(), false, 3, null, new[] { 1 }))
                .As<ILandingAnimator>().InstancePerLifetimeScope();
            builder.Register(c =>
                    new ParametricLandingAnimationComponent<ParametricLandingAnimator>
                    (1.GetArray(), false, 2, null, new[] { 19 }))
                .As<ILandingAnimator>().InstancePerLifetimeScope();
        }
    }
}
