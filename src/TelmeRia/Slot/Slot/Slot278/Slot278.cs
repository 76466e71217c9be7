/*
 * Builds the Autofac registrations for slot machine 278 and defines the small workers, components
 * and state machine behavior that those registrations wire in. Load registers the feature modules,
 * then the transition controllers and named workers, then the response modifiers and win line
 * action providers. Several registrations refer to each other through the string names in Workers,
 * so a worker registered under a name is what a controller resolves by that same name. The
 * behavior class adds entry callbacks to four states and reworks the transitions leaving Stop and
 * Respins.
 */
#region

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Autofac.Core;
using ZALVETIA.Common.UI.PersistState;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Responses;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Popups.MegaWin.StateMachine;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Popups.StartSlot;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.Slot.ExtraWinsComponents.Configurations;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.WinBlockState;
using TelmeRia.Shared.Slot.WinBlockState.ActionBlockSchedulers;
using TelmeRia.Shared.Slot.WinBlockState.ActionBlocks;
using TelmeRia.Shared.Slot.WinBlockState.Configuration;
using TelmeRia.Shared.Slot.WinBlockState.ControllerComponents;
using TelmeRia.Shared.Slot.WinBlockState.Events;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.RespinsSlot.Transitions;
using TelmeRia.Slot.Slot.Slot261.Controllers;
using TelmeRia.Slot.Slot.Slot268.Jackpot.Denomination;
using TelmeRia.Slot.Slot.Slot278.Animations;
using TelmeRia.Slot.Slot.Slot278.Background;
using TelmeRia.Slot.Slot.Slot278.Companion;
using TelmeRia.Slot.Slot.Slot278.Configuration;
using TelmeRia.Slot.Slot.Slot278.FakeReels;
using TelmeRia.Slot.Slot.Slot278.Modules;
using TelmeRia.Slot.Slot.Slot278.Progress.Controllers;
using TelmeRia.Slot.Slot.Slot278.ReSpinsLogic;
using TelmeRia.Slot.WinBlockState;
using Monosyne.Fsm;
using Slots.Common;
using ReelsComponents = TelmeRia.Slot.Components;

#endregion

namespace TelmeRia.Slot.Slot.Slot278
{
    public class Slot278BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Passed to Slot278CommonLogicModule in Load, so a subclass that overrides it reuses all
        /// of this wiring under a different machine id.
        /// </summary>
        protected virtual int MachineId => 278;

        /// <summary>
        /// Calls base.Load first so the shared multi-engine registrations exist before the
        /// slot-specific modules and types are added on top of them.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.RegisterModule<StateMachineExtraWinPopupModule>();
            builder.RegisterModule<PaytableModule>();
            builder.RegisterModule<ExtraWinModule<SpinResponse>>();
            builder.RegisterModule<StartSlotPopupModule>();
            builder.RegisterModule<Slot278StateMachineModule>();
            builder.RegisterModule<Slot278ConfigurationModule>();
            builder.RegisterModule<Slot278FreeSpinsModule>();
            builder.RegisterModule<Slot278ReSpinsModule>();
            builder.RegisterModule<Slot278AnticipationModule>();
            builder.RegisterModule<Slot278ProgressModule>();
            builder.RegisterModule<Slot278DenominationModule>();
            builder.RegisterModule<Slot278LandingModule>();
            builder.RegisterModule<Slot278FakeReelsModule>();
            builder.RegisterModule<ExternalBonusGameMachineModule<SpinResponse>>();
            builder.RegisterModule(new Slot278CommonLogicModule(MachineId));
            builder.RegisterModule<Slot278AverageBetModule>();
            builder.RegisterModule<Slot278JackpotModule>();
            
            RegisterStmControllers(builder);
            RegisterWorkers(builder);
            
            // Both modifiers are registered as their own types only so that the lambda below can
            // resolve them; the composite is the one exposed as IResponseModifier<SpinResponse>.
            builder.RegisterType<Slot278RegularResponseModifier>().InstancePerLifetimeScope();
            builder.RegisterType<Slot278ReSpinsResponseModifier>().InstancePerLifetimeScope();
            builder.Register(c =>
                new CompositeResponseModifier<SpinResponse>(c.Resolve<Slot278RegularResponseModifier>(), c.Resolve<Slot278ReSpinsResponseModifier>()))
                .As<IResponseModifier<SpinResponse>>().InstancePerLifetimeScope();

            
            // Resolves the worker registered under Workers.InitGame in RegisterWorkers and also
            // receives the InitGame string as a typed parameter; renaming one side breaks the
            // named lookup at resolve time.
            builder.RegisterType<WorkerStateMachineController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.InitGame))
                .WithParameter(TypedParameter.From(Workers.InitGame))
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();

            // The predicate matches by type, so every int parameter of the constructor receives
            // ISlot278Config.RegularEngineIndex, read from the container each time an instance is
            // built.
            builder.RegisterType<Slot278FreeSpinWinLineActionProvider>().As<ISlotActionProvider<WinLineActionType>>()
                .WithParameter(ResolvedParameter.ForNamed<IReelSoundModel>("FreeSpinsSounds"))
                .WithParameter(new ResolvedParameter((p, i) => p.ParameterType == typeof(int),
                    (p, c) => c.Resolve<ISlot278Config>().RegularEngineIndex))
                .InstancePerLifetimeScope();
            
            // Registered as the same service as the free spin provider, so consumers that take a
            // collection of ISlotActionProvider<WinLineActionType> get both; here the IList<int>
            // parameter is filled from ScatterRespinIds.
            builder.RegisterType<Slot278ScatterWinLineActionProvider>().As<ISlotActionProvider<WinLineActionType>>()
                .WithParameter(ResolvedParameter.ForNamed<IReelSoundModel>("RegularSounds"))
                .WithParameter(new ResolvedParameter((p, i) => p.ParameterType == typeof(IList<int>),
                    (p, c) => c.Resolve<ISlot278Config>().ScatterRespinIds))
                .WithParameter(new ResolvedParameter((p, i) => p.ParameterType == typeof(int),
                    (p, c) => c.Resolve<ISlot278Config>().RegularEngineIndex))
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot278StartSlotPopupValidator>().As<IStartSlotPopupValidator>().InstancePerLifetimeScope();
            builder.RegisterType<ExtraWinMessagingListenerComponent>().InstancePerLifetimeScope();
        }

        /// <summary>
        /// Registers the controllers that react to state machine transitions; all of them are
        /// exposed as ITransitionController, so any consumer of the collection receives every one.
        /// </summary>
        private void RegisterStmControllers(ContainerBuilder builder)
        {
            // Registered both as itself and as ITransitionController, with the sound model named
            // RegularSounds injected.
            builder.RegisterType<Slot261RegularStopTransitionController>()
                .AsSelf()
                .WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("RegularSounds"))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
            
            // This registration and the two after it differ only in the TransitionIndex: each
            // binds the SlotStop worker to the MakeRequest-to-Stop transition of one transition
            // type, regular, scatter or free spin. Because the worker is per lifetime scope, all
            // three controllers share one Slot278SlotStopWorker instance within a scope.
            builder.RegisterType<WorkerTransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.SlotStop))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<MakeRequestToStopRegularSpin<SpinResponse>>("MakeRequest", "Stop")))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<WorkerTransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.SlotStop))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<MakeRequestToStopScatter<SpinResponse>>("MakeRequest", "Stop")))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<WorkerTransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.SlotStop))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<MakeRequestToStopFreeSpin<SpinResponse>>("MakeRequest", "Stop")))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// Each worker is registered only under a name from Workers, not as a bare IWorker, so it
        /// can be reached only by a named lookup with that exact string.
        /// </summary>
        private void RegisterWorkers(ContainerBuilder builder)
        {
            builder.RegisterType<Slot278SlotStopWorker>()
                .WithParameter(ResolvedParameter.ForNamed<IReelSoundModel>("RegularSounds"))
                .Named<IWorker>(Workers.SlotStop)
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot278InitGameWorker>()
                .Named<IWorker>(Workers.InitGame)
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot278RegularBackgroundWorker>()
                .Named<IWorker>(Workers.Background)
                .InstancePerLifetimeScope();
            
            // The typed parameter fixes isLock to true, so this registration always sends
            // PopupIsOpened when it runs.
            builder.RegisterType<Slot278SlotLockWorker>()
                .WithParameter(TypedParameter.From(true))
                .Named<IWorker>(Workers.SlotLock)
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// nameof makes each constant equal to its own identifier, for example InitGame is
        /// "InitGame"; these strings are the keys shared by the worker registrations and the named
        /// lookups.
        /// </summary>
        public class Workers
        {
            public const string InitGame = nameof(InitGame);
            public const string SlotStop = nameof(SlotStop);
            public const string SlotLock = nameof(SlotLock);
            public const string Background = nameof(Background);
        }
    }

    /// <summary>
    /// Links the denomination controller to global progress: whenever a denomination crossing is
    /// reported, progress is enabled or disabled to match.
    /// </summary>
    public class Slot278DenominationComponent : SlotComponent
    {
        private readonly Slot268DenominationController _denomination;
        private readonly Slot278GlobalProgressController _globalProgress;

        public Slot278DenominationComponent(Slot268DenominationController denomination, Slot278GlobalProgressController globalProgress)
        {
            _denomination = denomination;
            _globalProgress = globalProgress;
        }

        /// <summary>
        /// Subscribe and Unsubscribe must be called in pairs; by C# event rules a second Subscribe
        /// adds the handler again, so SetProgressEnabled would then run twice per event.
        /// </summary>
        public override void Subscribe()
        {
            _denomination.CrossedDenomination += OnDenominationCrossed;
        }

        public override void Unsubscribe()
        {
            _denomination.CrossedDenomination -= OnDenominationCrossed;
        }

        /// <summary>
        /// A crossed value of true enables global progress and false disables it, so the latest
        /// event always decides the state.
        /// </summary>
        private void OnDenominationCrossed(bool crossed)
        {
            _globalProgress.SetProgressEnabled(crossed);
        }
    }

    /// <summary>
    /// Runs when the game initializes, through the InitGame controller registered in Load.
    /// </summary>
    public class Slot278InitGameWorker : IWorker
    {
        private readonly IProgressController _progressController;
        private readonly ISlot278CompanionController _companionController;

        public Slot278InitGameWorker(IProgressController progressController, ISlot278CompanionController companionController)
        {
            _progressController = progressController;
            _companionController = companionController;
        }

        /// <summary>
        /// Works synchronously: progress is refreshed first, then the companion is set to idle, and
        /// an already completed task is returned.
        /// </summary>
        public Task DoWorkAsync(CancellationToken token)
        {
            _progressController.UpdateProgress();
            _companionController.Idle();
            return Task.CompletedTask;
        }
    }

    public class Slot278SlotLockWorker : IWorker
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly bool _isLock;

        public Slot278SlotLockWorker(IEventAggregator eventAggregator, bool isLock)
        {
            _eventAggregator = eventAggregator;
            _isLock = isLock;
        }

        /// <summary>
        /// Sends exactly one message per call, chosen by the flag fixed at construction.
        /// </summary>
        public Task DoWorkAsync(CancellationToken token)
        {
            if (_isLock)
            {
                _eventAggregator.SendMessage<SlotEvents.PopupIsOpened>();
            }
            else
            {
                _eventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
            }
            return Task.CompletedTask;
        }
    }

    public class Slot278StartSlotPopupValidator : IStartSlotPopupValidator
    {
        private readonly ICondition<SpinResponse> _isStartSlotPopup;

        /// <summary>
        /// The ShowStartPopup condition is looked up once here; IsEnable then evaluates it against
        /// each response it is given.
        /// </summary>
        public Slot278StartSlotPopupValidator(IConditionProvider conditionProvider)
        {
            _isStartSlotPopup = conditionProvider.GetGenericCondition<SpinResponse>("ShowStartPopup");
        }
        
        public bool IsEnable(SpinResponse current) => _isStartSlotPopup.IsSatisfied(current);
    }

    /// <summary>
    /// Declares ReSpins, ExtraWin and BonusGame as required behaviors and, on top of those, hooks
    /// four states and reworks the transitions out of Respins and Stop.
    /// </summary>
    public class Slot278StateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse> where TResponse : SpinResponse
    {
        private readonly ICondition _isFsEnd;

        public Slot278StateMachineBehavior(ResponseHolder<TResponse> responseHolder,
            IConditionProvider conditionProvider) : base(responseHolder)
        {
            // Fetched once and used only as the guard of the Stop-to-EndOfFreeSpins transition
            // added in ConfigureTransitions.
            _isFsEnd = conditionProvider.GetCondition<ICondition>("IsFreeSpinsEnd");
        }

        public override StateMachineBehavior BehaviorType => StateMachineBehavior.Slot278;

        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.ReSpins;
            yield return StateMachineBehavior.ExtraWin;
            yield return StateMachineBehavior.BonusGame;
        }

        /// <summary>
        /// Each of the four states gets the same entry callback, with stm captured so that
        /// SendResponseEvent is given the exclusive state machine whenever any of them is entered.
        /// </summary>
        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
            builder.OnState("Scatter").SubscribeOnEntered(() => SendResponseEvent(stm));
            
            builder.OnState("EndOfFreeSpins").SubscribeOnEntered(() => SendResponseEvent(stm));
            
            builder.OnState("MegaWin").SubscribeOnEntered(() => SendResponseEvent(stm));
            
            builder.OnState("BigWin").SubscribeOnEntered(() => SendResponseEvent(stm));
        }

        /// <summary>
        /// From Stop, a conditional transition to EndOfFreeSpins is built, guarded by
        /// IsFreeSpinsEnd and reusing the action of the StopToEndFreeSpin transition out of Stop.
        /// The conditional response transition from Stop to Bonus is then removed.
        /// </summary>
        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // The Respins-to-MakeRequest transition reuses the action of the FreeSpinToMakeRequest
            // transition that leaves the FreeSpin state.
            builder.From("Respins").OnTransition<RespinsToMakeRequest>("MakeRequest").TakingActionFromOther<FreeSpinToMakeRequest>("FreeSpin");
            
            // End of free spins logic
            builder.From("Stop").BuildTransitionTo<ConditionalTransition>("EndOfFreeSpins", t => new ConditionalTransition(t, _isFsEnd)).TakingActionFromOther<StopToEndFreeSpin<TResponse>>("Stop").Then().RemoveTransitionTo<ConditionalResponseTransition<TResponse>>("Bonus");

            // Applied after the EndOfFreeSpins and Bonus changes to the Stop state, with the
            // StopToImmediatelyStop transition type.
            builder.From("Stop").RefreshTransitionTo<StopToImmediatelyStop<TResponse>>("ImmediatelyStop");
        }
    }
}
