/*
 * Wires the Slot278 free-spins feature into Autofac: start and end popup data and controllers,
 * wild-multiplier data and controllers, and the workers the game state machine runs. Spin
 * responses feed two wild-multiplier data providers, one per progress-id list, and the conditional
 * provider wraps both with the condition provider. The Scatter state runs the start worker, and
 * the Stop-to-FreeSpin transition runs the free-spins sequence. EndOfFreeSpins runs that same
 * sequence and then the end worker, and InitGame-to-FreeSpinRecovery runs recovery. Registrations
 * and lookups meet only through the name constants, so a mismatched name fails at resolve time.
 */
using System.Linq;
using Autofac;
using Autofac.Core;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Configuration;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot278.Configuration;
using TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic;
using TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.End;
using TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.End.Controllers;
using TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.End.Data;
using TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.Start.Controllers;
using TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.Start.Data;
using TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.WildMultiplier;

namespace TelmeRia.Slot.Slot.Slot278.Modules
{
    public class Slot278FreeSpinsModule : Module
    {
        /// <summary>
        /// Keys that tell apart several registrations of one interface; each constant is used both
        /// to register and to resolve below, so both sides must agree.
        /// </summary>
        private static class NamedServices
        {
            public const string WildMultiplierReelController = "WildMultiplierReelController";
            public const string RegularFreeSpins = "RegularFreeSpins";
            public const string SuperFreeSpins = "SuperFreeSpins";
            public const string WildMultiplierSoundController = "WildMultiplierSoundController";
        }

        private static class Workers
        {
            public const string DrawFreeSpinsWinLines = "DrawFreeSpinsWinLines";
            public const string FreeSpinsStart = "FreeSpinsStart";
            public const string FreeSpinsRecovery = "FreeSpinsRecovery";
            public const string FreeSpins = "FreeSpins";
            public const string FreeSpinsEnd = "FreeSpinsEnd";
            public const string UpdateMultiplier = "UpdateMultiplier";
            public const string SubstituteWilds = "SubstituteWilds";
        }

        #region Overrides of Module

        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterModule<DefaultStartFreeSpinConfigurationModule>();
            builder.RegisterModule<DefaultEndFreeSpinPopupConfigurationModule>();
            builder.RegisterType<Slot278FreeSpinsEndDataProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot278FreeSpinsStartDataProvider>().InstancePerLifetimeScope();
            // ExternallyOwned with no sharing scope: a new instance per resolve, which the
            // container does not dispose.
            builder.RegisterType<Slot278FreeSpinsStartPopupController>().ExternallyOwned();
            builder.RegisterType<Slot278FreeSpinsEndPopupController>().ExternallyOwned();

            builder.RegisterType<Slot278FreeSpinsStartController>().As<IFreeSpinStartController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot278FreeSpinsEndController>().As<IFreeSpinsEndController>().InstancePerLifetimeScope();

            // Two instances of the same provider type differ only in the progress-id list they
            // read: regular free spins read FreeSpinsReelWildProgressIds, and super free spins
            // read SuperFreeSpinsWildProgressIds.
            builder.Register(c => new Slot278FreeSpinsWildMultiplierDataProvider(c.Resolve<IResponseProvider<SpinResponse>>(), c.Resolve<ISlot278Config>().ProgressConfig.FreeSpinsReelWildProgressIds))
                .Named<ISlot278WildMultiplierDataProvider>(NamedServices.RegularFreeSpins)
                .InstancePerLifetimeScope();
            builder.Register(c => new Slot278FreeSpinsWildMultiplierDataProvider(c.Resolve<IResponseProvider<SpinResponse>>(), c.Resolve<ISlot278Config>().ProgressConfig.SuperFreeSpinsWildProgressIds))
                .Named<ISlot278WildMultiplierDataProvider>(NamedServices.SuperFreeSpins)
                .InstancePerLifetimeScope();
            // This unnamed registration is what plain consumers of the interface receive; it takes
            // both named providers plus the condition provider, so the named ones are reached only
            // through it.
            builder.Register(c => new Slot278ConditionalFreeSpinsWildMultiplierDataProvider(c.ResolveNamed<ISlot278WildMultiplierDataProvider>(NamedServices.RegularFreeSpins), c.ResolveNamed<ISlot278WildMultiplierDataProvider>(NamedServices.SuperFreeSpins), c.Resolve<IConditionProvider>()))
                .As<ISlot278WildMultiplierDataProvider>()
                .InstancePerLifetimeScope();


            builder.RegisterType<Slot278WildMultiplierSoundController>()
                .Named<ISlot278FreeSpinsWildMultiplierController>(NamedServices.WildMultiplierSoundController)
                .InstancePerLifetimeScope();
            // No sharing scope, so each GetReelController call builds a separate instance for its
            // reel id, and ExternallyOwned keeps the container from disposing them.
            builder.RegisterType<Slot278FreeSpinsWildMultiplierController>()
                .Named<ISlot278FreeSpinsWildMultiplierController>(NamedServices.WildMultiplierReelController)
                .ExternallyOwned();
            // Built by hand to pass three id lists from config; its first argument resolves the
            // unnamed conditional data provider.
            builder.Register(c => new Slot278FreeSpinsWildIconSubstituteController(
                    c.Resolve<ISlot278WildMultiplierDataProvider>(),
                    c.Resolve<ISlot278Config>().ProgressConfig.WildReelIds,
                    c.Resolve<ISlot278Config>().ProgressConfig.FreeSpinsMultiplierWildIconIds,
                    c.Resolve<ISlot278Config>().FreeSpinsWildIconIds,
                    c.Resolve<IReelEngine>(),
                    c.Resolve<IResponseProvider<SpinResponse>>()
                )
            ).InstancePerLifetimeScope();
            // One controller per wild reel id in config order, then the sound controller last;
            // e.g. WildReelIds {1, 3} gives [reel 1, reel 3, sound]. Progress config is resolved
            // as Slot278ProgressConfig itself, not via ISlot278Config, so that type must be
            // registered directly.
            builder.Register(c =>
                    new Slot278CompositeFreeSpinsWildMultiplierController(
                        c.Resolve<Slot278ProgressConfig>().WildReelIds
                            .Select(i => GetReelController(c, i))
                            .Append(c.ResolveNamed<ISlot278FreeSpinsWildMultiplierController>(NamedServices.WildMultiplierSoundController))
                            .ToArray()
                    )
                ).As<ISlot278FreeSpinsWildMultiplierController>()
                .InstancePerLifetimeScope();

            RegisterStmControllers(builder);
            RegisterWorkers(builder);
        }

        #endregion

        /// <summary>
        /// State controllers bind a worker to a state name; transition controllers bind one to a
        /// TransitionIndex built from a transition type and two state names.
        /// </summary>
        private void RegisterStmControllers(ContainerBuilder builder)
        {
            // Both state controllers share one concrete type and interface and differ only in
            // their named worker and string state name. Resolving the interface singly gives the
            // last registration, while a collection gives all.
            builder.RegisterType<WorkerStateMachineController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.FreeSpinsStart))
                .WithParameter(TypedParameter.From("Scatter"))
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<WorkerStateMachineController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.FreeSpinsEnd))
                .WithParameter(TypedParameter.From("EndOfFreeSpins"))
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();
            // The free-spins worker passed here is the same scoped instance that the FreeSpinsEnd
            // sequence reuses.
            builder.RegisterType<WorkerTransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.FreeSpins))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<StopToFreeSpin<SpinResponse>>("Stop", "FreeSpin")))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<WorkerTransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.FreeSpinsRecovery))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<InitToFreeSpinRecovery<SpinResponse>>("InitGame", "FreeSpinRecovery")))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
        }

        private void RegisterWorkers(ContainerBuilder builder)
        {
            builder.RegisterType<Slot278FreeSpinsWinLinesWorker>().Named<IWorker>(Workers.DrawFreeSpinsWinLines).InstancePerLifetimeScope();
            builder.RegisterType<Slot278FreeSpinsStartWorker>().Named<IWorker>(Workers.FreeSpinsStart).InstancePerLifetimeScope();
            builder.RegisterType<Slot278FreeSpinsRecoveryWorker>().Named<IWorker>(Workers.FreeSpinsRecovery).InstancePerLifetimeScope();
            // Registered as its own type only, so it is reached solely through the FreeSpinsEnd
            // sequence below.
            builder.RegisterType<Slot278FreeSpinsEndWorker>().InstancePerLifetimeScope();
            // Runs the free-spins sequence before the end worker, so the final spin's win lines
            // and wild updates finish before the end step.
            builder.Register(c => new CompositeSequenceWorker(c.ResolveNamed<IWorker>(Workers.FreeSpins), c.Resolve<Slot278FreeSpinsEndWorker>()))
                .Named<IWorker>(Workers.FreeSpinsEnd)
                .InstancePerLifetimeScope();

            // SlotLock must be registered under that exact name or resolution throws. Lock and
            // win-line drawing run in order, then the multiplier update and wild substitution run
            // in a parallel worker created fresh here, not resolved.
            builder.Register(c => new CompositeSequenceWorker(
                    c.ResolveNamed<IWorker>("SlotLock"),
                    c.ResolveNamed<IWorker>(Workers.DrawFreeSpinsWinLines),
                    new CompositeParallelWorker(c.ResolveNamed<IWorker>(Workers.UpdateMultiplier), c.ResolveNamed<IWorker>(Workers.SubstituteWilds))
                ))
                .Named<IWorker>(Workers.FreeSpins)
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot278FreeSpinUpdateMultiplierWorker>().Named<IWorker>(Workers.UpdateMultiplier).InstancePerLifetimeScope();
            builder.RegisterType<Slot278SubstituteWildIconsWorker>().Named<IWorker>(Workers.SubstituteWilds).InstancePerLifetimeScope();
        }

        /// <summary>
        /// Passes the reel id as a typed int parameter, which Autofac supplies to a constructor
        /// parameter of type int.
        /// </summary>
        private ISlot278FreeSpinsWildMultiplierController GetReelController(IComponentContext c, int reelId) =>
            c.ResolveNamed<ISlot278FreeSpinsWildMultiplierController>(NamedServices.WildMultiplierReelController, TypedParameter.From(reelId));
    }
}
