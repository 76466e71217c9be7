/*
 * Registers with Autofac the Hunter character's parts for slot 276: a name convention, a state
 * machine behavior, a badge controller and six workers. It then composes those workers into two
 * state controllers and one transition controller. Each worker is registered as itself and as
 * IWorker, so the composition lambdas below can resolve it by concrete type. Every registration is
 * per lifetime scope, so composites built in one scope share the same worker instances. String
 * condition keys go with IConditionProvider into each ConditionalWorker to tie its two alternative
 * workers to a named condition.
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot276.Characters;
using TelmeRia.Slot.Slot.Slot276.Characters.Hunter;
using TelmeRia.Slot.Slot.Slot276.FreeSpins;
using TelmeRia.Slot.Slot.Slot276.StateMachine;
using TelmeRia.Slot.Slot.Slot276.WinLines;
using Monosyne;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot276.Modules
{
    public class Slot276HunterModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // This is registered only under the HunterNameConvention key, not as a default
            // service, so a plain resolve of ISlot276CharacterNameConvention does not return it.
            // The string "Hunter" fills the convention's string constructor parameter.
            builder.RegisterType<Slot276CharacterNameConvention>()
                .Named<ISlot276CharacterNameConvention>(Slot276ModuleConstants.HunterNameConvention)
                .InstancePerLifetimeScope()
                .WithParameter(TypedParameter.From("Hunter"));

            // The behavior takes its name convention by key, which is how the Hunter convention
            // above reaches it.
            builder.RegisterType<Slot276CharacterStateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope()
                .WithParameter(ResolvedParameter.ForNamed<ISlot276CharacterNameConvention>(Slot276ModuleConstants.HunterNameConvention));

            // With no As clause, this is resolvable only by its own type.
            builder.RegisterType<Slot276HunterBadgeController>()
                .InstancePerLifetimeScope();
            // The lambda passes only FeatureId from the config. AsSelf keeps the concrete-type
            // resolves used further down working, because As<IWorker> alone would replace the
            // default self registration.
            builder.Register(c => new Slot276HunterAppearingWorker(
                    c.Resolve<Slot276CharacterProvider>(),
                    c.Resolve<Slot276HunterConfig>().FeatureId))
                .AsSelf()
                .As<IWorker>()
                .InstancePerLifetimeScope();

            // Unlike the other Hunter workers, this one also receives the whole config and the
            // frame pulse.
            builder.Register(c => new Slot276HunterShootingWorker(
                    c.Resolve<Slot276CharacterProvider>(),
                    c.Resolve<IFramePulse>(),
                    c.Resolve<Slot276HunterConfig>(),
                    c.Resolve<Slot276HunterConfig>().FeatureId))
                .AsSelf()
                .As<IWorker>()
                .InstancePerLifetimeScope();

            // Built from its constructor by reflection and used in no composite here, so other
            // code reaches it only through IWorker or its own type.
            builder.RegisterType<Slot276HunterBadgeWorker>()
                .AsSelf()
                .As<IWorker>()
                .InstancePerLifetimeScope();

            builder.Register(c => new Slot276HunterIdleWorker(
                    c.Resolve<Slot276CharacterProvider>(),
                    c.Resolve<Slot276HunterConfig>().FeatureId))
                .AsSelf()
                .As<IWorker>()
                .InstancePerLifetimeScope();

            builder.Register(c => new Slot276HunterLoseWorker(
                    c.Resolve<Slot276CharacterProvider>(),
                    c.Resolve<Slot276HunterConfig>().FeatureId))
                .AsSelf()
                .As<IWorker>()
                .InstancePerLifetimeScope();

            builder.Register(c => new Slot276HunterWinWorker(
                    c.Resolve<Slot276CharacterProvider>(),
                    c.Resolve<Slot276HunterConfig>().FeatureId))
                .AsSelf()
                .As<IWorker>()
                .InstancePerLifetimeScope();

            // Controller for the BeginHunter state, which wraps background sound, total win reset
            // and Hunter appearing, in that order, in one CompositeSequenceWorker.
            builder.Register(c => new WorkerStateMachineController(
                    new CompositeSequenceWorker(
                        c.Resolve<Slot276CharacterBackgroundSoundWorker>(),
                        c.Resolve<Slot276TotalWinResetWorker>(),
                        c.Resolve<Slot276HunterAppearingWorker>()),
                    c.Resolve<IStageHolder>(),
                    c.Resolve<Slot276GameStateMachineStates>().BeginHunter))
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();

            // Transition controller indexed by MakeRequest and the Hunter state. Both chains begin
            // with the same scoped progress reducing and idle workers. The first chain, tied to
            // IsFirstHunterOrFreeSpins, also adds shooting, a delay of DelayAfterHunterFired and
            // the character message.
            builder
                .Register(c => new WorkerTransitionController(
                        new ConditionalWorker(
                            new CompositeSequenceWorker(
                                c.Resolve<Slot276ProgressReducingWorker>(),
                                c.Resolve<Slot276HunterIdleWorker>(),
                                c.Resolve<Slot276HunterShootingWorker>(),
                                new DelayWorker(
                                    c.Resolve<IFramePulse>(),
                                    c.Resolve<ISlot276HunterConfig>().DelayAfterHunterFired),
                                c.Resolve<Slot276CharacterMessageAppearingWorker>()),
                            new CompositeSequenceWorker(
                                c.Resolve<Slot276ProgressReducingWorker>(),
                                c.Resolve<Slot276HunterIdleWorker>()),
                            c.Resolve<IConditionProvider>(),
                            "IsFirstHunterOrFreeSpins"),
                        c.Resolve<IStageHolder>(),
                        TransitionIndex.FromType<ConditionalResponseTransition<SpinResponse>>("MakeRequest", c.Resolve<Slot276GameStateMachineStates>().Hunter)))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();

            // Controller for the EndHunter state, split on IsLastHunter. Both chains start with
            // the win-or-lose worker, then total win and win line updates. The first chain also
            // disables the message and sound and advances free spins. It ends with an
            // IsEndFreeSpins choice between a zero delay and a feature balance update.
            builder.Register(c => new WorkerStateMachineController(
                    new ConditionalWorker(
                        new CompositeSequenceWorker(
                            GetHunterProcessingWorker(c),
                            c.Resolve<Slot276CharacterMessageDisabledWorker>(),
                            c.Resolve<Slot276CharacterTotalWinUpdatingWorker>(),
                            c.Resolve<Slot276WinLineFreeSpinsWorker>(),
                            c.Resolve<Slot276FreeSpinsNextWorker>(),
                            c.Resolve<Slot276CharacterSoundDisableWorker>(),
                            new ConditionalWorker(
                                new DelayWorker(c.Resolve<IFramePulse>(), 0),
                                c.Resolve<Slot276FeatureBalanceUpdatingWorker>(),
                                c.Resolve<IConditionProvider>(),
                                "IsEndFreeSpins")),
                        new CompositeSequenceWorker(
                            GetHunterProcessingWorker(c),
                            c.Resolve<Slot276CharacterTotalWinUpdatingWorker>(),
                            c.Resolve<Slot276WinLineFreeSpinsWorker>()),
                        c.Resolve<IConditionProvider>(),
                        "IsLastHunter"),
                    c.Resolve<IStageHolder>(),
                    c.Resolve<Slot276GameStateMachineStates>().EndHunter))
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// Each call builds a new IsHunterWin wrapper, with the win worker first and the lose
        /// worker second. Both EndHunter chains call it, so they get separate wrappers around the
        /// same scoped win and lose workers.
        /// </summary>
        private IWorker GetHunterProcessingWorker(IComponentContext c)
        {
            return new ConditionalWorker(
                c.Resolve<Slot276HunterWinWorker>(),
                c.Resolve<Slot276HunterLoseWorker>(),
                c.Resolve<IConditionProvider>(),
                "IsHunterWin");
        }
    }
}
