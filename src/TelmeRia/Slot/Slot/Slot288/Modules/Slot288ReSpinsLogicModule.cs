/*
 * Builds Slot288 re-spins on Slot245's fallen-icon components. A fallen-icons provider and a
 * start-animation provider are created once per lifetime scope. Two workers built by lambdas, one
 * triggering re-spins and one beginning them, are attached to transitions through
 * WorkerTransitionController. The trigger worker sits on the MakeRequest-to-Stop transition. The
 * begin worker is attached to five transitions into "BeginRespins", one from each of "BigWin",
 * "MegaWin", "SuperWin", "Stop" and "ExpandIcons".
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Autofac.Core;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.RespinsSlot.Transitions;
using TelmeRia.Slot.Slot.Slot245.FallenIcons;
using TelmeRia.Slot.Slot.Slot288.ReSpinLogic;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot245;
using Monosyne;
using ITransitionController = TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions.ITransitionController;

namespace TelmeRia.Slot.Slot.Slot288.Modules
{
    public class Slot288ReSpinsLogicModule : Module
    {
        /// <summary>
        /// Names shared by the worker registrations and the ResolvedParameter.ForNamed lookups in
        /// Load.
        /// </summary>
        public class Workers
        {
            public const string TriggerReSpins = "TriggerReSpins";
            public const string BeginReSpins = "BeginReSpins";
        }

        protected override void Load(ContainerBuilder builder)
        {
            // TypedParameter passes 3 to the provider's int constructor parameter. Exposed only as
            // IFallenIconsProvider, it cannot be resolved by its concrete type.
            builder.RegisterType<Slot288FallenIconsProvider>().WithParameter(TypedParameter.From(3)).As<IFallenIconsProvider>().InstancePerLifetimeScope();
            // The state id list flattens every value collection in FallenIconsStateIds and drops
            // duplicates in first-seen order, e.g. values [1, 2] and [2, 5] give [1, 2, 5].
            // Because the provider is scoped, this runs once per scope.
            builder.Register(c => new Slot245FallenIconsStartAnimationProvider(
                c.Resolve<IReelEngine>(),
                c.Resolve<IFallenIconsProvider>(),
                c.Resolve<Scene.ISlotSceneProvider>(),
                c.Resolve<Slot245Config>().FallenIconsStateIds.SelectMany(i => i.Value).Distinct().ToList(),
                c.Resolve<Slots.Common.StagesBase.IStageHolder>())).InstancePerLifetimeScope();

            // Built by hand so the action provider is the one keyed by SpinType.Regular. Autofac
            // fills IList<ILandingAnimator> with every registered ILandingAnimator. With no
            // lifetime set, each resolution builds a new worker.
            builder.Register(c =>
                new Slot288TriggerReSpinsWorker(
                    c.Resolve<ISlotSwitcherController>(),
                    c.Resolve<Slot245FallenIconsStartAnimationProvider>(),
                    c.Resolve<Shared.Slot.SlotEventSenders.IReSpinsPopupController>(),
                    c.Resolve<Slot245FallenIconsController>(),
                    c.ResolveKeyed<ISlotActionProvider>(TelmeRia.Shared.Slot.Config.NRE.SpinType.Regular),
                    c.Resolve<Slot245WinLinesActionProvider>(),
                    c.Resolve<IFramePulse>(),
                    c.Resolve<IResponseProvider<SpinResponse>>(),
                    c.Resolve<IList<ILandingAnimator>>())).Named<IWorker>(Workers.TriggerReSpins);
            
            // Attaches the trigger worker to the MakeRequestToStopBeginRespins transition from
            // "MakeRequest" to "Stop".
            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.TriggerReSpins))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<MakeRequestToStopBeginRespins<SpinResponse>>("MakeRequest", "Stop")))
                .InstancePerLifetimeScope();

            // This worker takes no keyed action provider, response provider or landing animators.
            // Its arguments are positional, with the fallen-icons controller passed before the
            // popup controller, the reverse of the trigger worker.
            builder.Register(c => new Slot288BeginReSpinsWorker(
                    c.Resolve<ISlotSwitcherController>(),
                    c.Resolve<Slot245FallenIconsStartAnimationProvider>(),
                    c.Resolve<Slot245FallenIconsController>(),
                    c.Resolve<Shared.Slot.SlotEventSenders.IReSpinsPopupController>(),
                    c.Resolve<Slot245WinLinesActionProvider>(),
                    c.Resolve<IFramePulse>())).Named<IWorker>(Workers.BeginReSpins);

            // One controller per source state attaches the begin worker to each listed path into
            // "BeginRespins". Each controller resolves its own worker instance, since the worker
            // has no lifetime set.
            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.BeginReSpins))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<StopToBeginRespins<SpinResponse>>("BigWin", "BeginRespins")))
                .InstancePerLifetimeScope();
            
            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.BeginReSpins))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<StopToBeginRespins<SpinResponse>>("MegaWin", "BeginRespins")))
                .InstancePerLifetimeScope();
            
            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.BeginReSpins))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<StopToBeginRespins<SpinResponse>>("SuperWin", "BeginRespins")))
                .InstancePerLifetimeScope();
            
            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.BeginReSpins))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<StopToBeginRespins<SpinResponse>>("Stop", "BeginRespins")))
                .InstancePerLifetimeScope();
            
            // "ExpandIcons" is the same string Slot288ExpandedIconsModule gives its state
            // controller, which links that module's state to re-spins.
            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.BeginReSpins))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<StopToBeginRespins<SpinResponse>>("ExpandIcons", "BeginRespins")))
                .InstancePerLifetimeScope();

        }
    }
}
