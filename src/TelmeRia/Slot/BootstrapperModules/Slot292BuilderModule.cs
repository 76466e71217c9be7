/*
 * Wires the dependency-injection container for machine 292. Load first runs the multi-engine base
 * registrations, then adds the feature modules (paytable, extra wins, state machine, anticipation,
 * free spins and sticky icons). It then registers the transition controllers and the stop worker,
 * followed by the reel, footer, validation, spin-request, config and landing-animation components.
 * Every registration is per lifetime scope, so each scope shares one instance of each component.
 * Several components read from a single Slot292Config loaded for the current slot id, and the
 * three transition controllers share the worker named "SlotStop".
 */
using Autofac;
using Autofac.Core;
using ContentSystem.Common;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.Icons;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Popups.MegaWin.StateMachine;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.Anticipation.Calculator;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ExtraWinsComponents.Configurations;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot129;
using TelmeRia.Slot.Slot.Slot256;
using TelmeRia.Slot.Slot.Slot270;
using TelmeRia.Slot.Slot.Slot270.ResponseValidator;
using TelmeRia.Slot.Slot.Slot292;
using TelmeRia.Slot.Slot.Slot292.Modules;
using TelmeRia.Slot.Slot.Slot292.StickyIcons;
using TelmeRia.Slot.Slot.Slot292.Workers;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SoundsComponents;
using Monosyne;
using ReelsEngine;
using Slots.Common.Utils;
using System.Linq;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot292BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Supplied by type to SpinRequestor's int constructor parameter, so a subclass overriding
        /// it changes that value without touching Load.
        /// </summary>
        protected virtual int MachineId => 292;

        protected override void Load(ContainerBuilder builder)
        {
            // Runs first, so each registration below comes later and becomes the default for any
            // service that base.Load also registers.
            base.Load(builder);

            builder.RegisterModule<PaytableModule>();
            builder.RegisterModule<ExtraWinModule<SpinResponse>>();

            builder.RegisterModule<StateMachineExtraWinPopupModule>();
            builder.RegisterModule<Slot292StateMachineModule>();
            builder.RegisterModule<Slot292AnticipationModule>();

            builder.RegisterModule<Slot292FreeSpinsModule>();
            builder.RegisterModule<Slot292StickyIconsModule>();

            // The controllers name their worker "SlotStop", and Autofac resolves named parameters
            // only at resolve time, so registering the worker afterwards still works; without that
            // registration no controller could be built.
            RegisterStmControllers(builder);
            RegisterWorkers(builder);


            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.RegisterType<MultiEngineDefaultReelEngineComponent>().InstancePerLifetimeScope();

            // Exposed as ReelEngineComponentBase, unlike the default reel engine component above,
            // which is reachable only by its own type.
            builder.Register(_ => new MultiEngineReelEngineComponent(true))
                .As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();

            // The scatter icons from IGraphicsSlotParams (the Slot292SlotParams registered below)
            // are projected to their icon indices and passed in as a list.
            builder.Register(c => new MultiEngineIconsDrawOrderComponent(c.Resolve<IGraphicsSlotParams>().ScatterIcons
                .ToConvertedList(i => i.IconIndex).ToList()))
                .InstancePerLifetimeScope();

            builder.RegisterType<FooterWithGameStateMachine<FooterWithTotalWinWithoutLines>>().As<FooterComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot256FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ResponseValidatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot270ResponseValidator>().As<IResponseValidator>().InstancePerLifetimeScope();
            // Both registrars are kept: resolving IEnumerable<IConditionRegistrar> yields the
            // Slot270 and then the Slot292 registrar, while a single IConditionRegistrar resolves
            // to Slot292, the last one registered.
            builder.RegisterType<Slot270ConditionRegistrar>().As<IConditionRegistrar>().InstancePerLifetimeScope();
            builder.RegisterType<Slot292ConditionRegistrar>().As<IConditionRegistrar>().InstancePerLifetimeScope();

            builder.RegisterType<OutOfCoinsComponent>().InstancePerLifetimeScope();
            // Because of the decorator, anyone resolving ISpinRequestor<SpinResponse> gets
            // MultiEngineDecoratorSpinRequestor, with this SpinRequestor (built with MachineId,
            // 292 here) as its inner instance.
            builder.RegisterType<SpinRequestor>().WithParameter(TypedParameter.From(MachineId)).As<ISpinRequestor<SpinResponse>>().InstancePerLifetimeScope();
            builder.RegisterDecorator<MultiEngineDecoratorSpinRequestor, ISpinRequestor<SpinResponse>>();

            builder.Register(c => PostConstructionFactory.Create(() => new Slot292SlotParams())).As<IGraphicsSlotParams>().InstancePerLifetimeScope();

            // Loaded once per lifetime scope for the stored current slot id, then shared by the
            // three registrations below, which expose its sub-configs so consumers can depend on
            // them directly.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot292Config>(c.Resolve<ICurrentSlotIdStorage>().CurrentSlotId)).InstancePerLifetimeScope();

            builder.Register(c => c.Resolve<Slot292Config>().AnticipationConfiguration).As<IAnticipationConfig>().InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot292Config>().AnticipationCalculatorConfig).InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot292Config>().LandingIconsConfig).InstancePerLifetimeScope();

            builder.RegisterType<OutOfCoinsComponent>().InstancePerLifetimeScope();

            builder.Register(_ => new CustomBackgroundComponent("sceneStates", "state_0", "state_1", "respin")).InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponentNew>().InstancePerLifetimeScope();

            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            builder.Register(c => new LandedIconComponent(c.Resolve<Slot292LandingConfig>().ScatterIcons, "anim", new[] { "anticipation" })).InstancePerLifetimeScope();
            // Takes the same scatter-index projection as the draw-order component, but as an
            // array, and becomes the ILandingAnimator.
            builder.Register(c => new BaseSingleLandingAnimationComponent<Slot129ScatterLandingAnimator>(false,
                c.Resolve<IGraphicsSlotParams>().ScatterIcons.ToConvertedList(i => i.IconIndex).ToArray())).As<ILandingAnimator>().InstancePerLifetimeScope();
        }

        /// <summary>
        /// Registers three WorkerTransitionController instances as ITransitionController, one each
        /// for the regular-spin, scatter and free-spin transitions from "MakeRequest" to "Stop".
        /// All three get the same scoped SlotStop worker and differ only in their TransitionIndex.
        /// </summary>
        private void RegisterStmControllers(ContainerBuilder builder)
        {
            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>("SlotStop"))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<MakeRequestToStopRegularSpin<SpinResponse>>("MakeRequest", "Stop")))
                .InstancePerLifetimeScope();

            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>("SlotStop"))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<MakeRequestToStopScatter<SpinResponse>>("MakeRequest", "Stop")))
                .InstancePerLifetimeScope();

            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>("SlotStop"))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<MakeRequestToStopFreeSpin<SpinResponse>>("MakeRequest", "Stop")))
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// Provides the named worker used by the controllers above. Its IReelSoundModel parameter
        /// is filled from the registration named "RegularSounds", which has to be present for the
        /// worker to resolve.
        /// </summary>
        private void RegisterWorkers(ContainerBuilder builder)
        {
            builder.RegisterType<Slot292SlotStopWorker>().Named<IWorker>("SlotStop")
                .WithParameter(ResolvedParameter.ForNamed<IReelSoundModel>("RegularSounds"))
                .InstancePerLifetimeScope();
        }
    }
}
