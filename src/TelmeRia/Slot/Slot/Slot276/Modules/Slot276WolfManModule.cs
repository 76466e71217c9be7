/*
 * Autofac module that wires the WolfMan character feature, all registered per lifetime scope. It
 * sets up a WolfMan name convention, the character behavior, helpers, a message decorator and four
 * workers tied to the WolfMan FeatureId. It then defines the stage flow: BeginWolfMan runs sound,
 * total-win reset and appearing in order. The MakeRequest transition into WolfMan reduces
 * progress. WolfMan shows the message and the action in parallel. EndWolfMan updates totals,
 * handles win lines, branches on IsLastWolfMan and hides the message.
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
using TelmeRia.Slot.Slot.Slot276.Characters.ViewControllers;
using TelmeRia.Slot.Slot.Slot276.Characters.WolfMan;
using TelmeRia.Slot.Slot.Slot276.FreeSpins;
using TelmeRia.Slot.Slot.Slot276.StateMachine;
using TelmeRia.Slot.Slot.Slot276.WinLines;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot276.Modules; 

public class Slot276WolfManModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        // Named registration whose string constructor argument is fixed to WolfMan, so the
        // behavior below can pick it out by name rather than by type.
        builder.RegisterType<Slot276CharacterNameConvention>()
            .Named<ISlot276CharacterNameConvention>("WolfManNameConvention")
            .WithParameter(new TypedParameter(typeof(string), "WolfMan"))
            .InstancePerLifetimeScope();
        // ResolvedParameter.ForNamed injects the WolfMan convention instead of any unnamed
        // ISlot276CharacterNameConvention registration.
        builder.RegisterType<Slot276CharacterStateMachineBehavior<SpinResponse>>()
            .As<IStateMachineBehavior>()
            .WithParameter(ResolvedParameter.ForNamed<ISlot276CharacterNameConvention>("WolfManNameConvention"))
            .InstancePerLifetimeScope();
        builder.RegisterType<Slot276MultiplierShuffleController>()
            .InstancePerLifetimeScope();
        builder.RegisterType<Slot276MultiplierShuffleController>()
            .InstancePerLifetimeScope();
        builder.RegisterType<Slot276WolfManDataProvider>()
            .InstancePerLifetimeScope();
        // Wraps the view controller registered under the name CharacterMessage, together with the
        // shuffle controller. It is exposed both by name and as the interface, so unnamed
        // resolutions can also receive this decorator.
        builder.Register(c => new Slot276WolfManMessageViewController(
                c.ResolveNamed<ISlot276CharacterMessageViewController>("CharacterMessage"),
                c.Resolve<Slot276MultiplierShuffleController>()))
            .Named<ISlot276CharacterMessageViewController>("WolfManMessageDecorator")
            .As<ISlot276CharacterMessageViewController>()
            .InstancePerLifetimeScope();
        // The four WolfMan workers are built by hand with the character provider and the WolfMan
        // FeatureId. AsSelf lets the controllers below resolve them by concrete type.
        builder.Register(c => new Slot276WolfManAppearingWorker(
                c.Resolve<Slot276CharacterProvider>(),
                c.Resolve<Slot276WolfManConfig>().FeatureId))
            .As<IWorker>()
            .AsSelf()
            .InstancePerLifetimeScope();
        builder.Register(c => new Slot276WolfManLoseWorker(
                c.Resolve<Slot276CharacterProvider>(),
                c.Resolve<Slot276WolfManConfig>().FeatureId))
            .As<IWorker>()
            .AsSelf()
            .InstancePerLifetimeScope();
        builder.Register(c => new Slot276WolfManWinWorker(
                c.Resolve<Slot276CharacterProvider>(),
                c.Resolve<Slot276WolfManConfig>().FeatureId))
            .As<IWorker>()
            .AsSelf()
            .InstancePerLifetimeScope();
        builder.Register(c => new Slot276WolfManActionWorker(
                c.Resolve<Slot276CharacterProvider>(),
                c.Resolve<Slot276WolfManConfig>().FeatureId))
            .As<IWorker>()
            .AsSelf()
            .InstancePerLifetimeScope();
        // The three workers run one after another, in this order, when the BeginWolfMan state is
        // entered.
        builder.Register(c => new WorkerStateMachineController(
                new CompositeSequenceWorker(
                    c.Resolve<Slot276CharacterBackgroundSoundWorker>(), 
                    c.Resolve<Slot276TotalWinResetWorker>(), 
                    c.Resolve<Slot276WolfManAppearingWorker>()
                ),  
                c.Resolve<IStageHolder>(), 
                c.Resolve<Slot276GameStateMachineStates>().BeginWolfMan))
            .As<IStateMachineStateController>()
            .InstancePerLifetimeScope();
        // Progress reducing is attached to the ConditionalResponseTransition named MakeRequest
        // that leads into the WolfMan state.
        builder.Register(c => new WorkerTransitionController (
                c.Resolve<Slot276ProgressReducingWorker>(),  
                c.Resolve<IStageHolder>(), 
                TransitionIndex.FromType<ConditionalResponseTransition<SpinResponse>>("MakeRequest",
                    c.Resolve<Slot276GameStateMachineStates>().WolfMan)))
            .As<ITransitionController>()
            .InstancePerLifetimeScope();
        // The message-appearing worker is created here around the WolfManMessageDecorator rather
        // than resolved. It runs alongside the action worker in the WolfMan state.
        builder.Register(c => new WorkerStateMachineController(
                new CompositeParallelWorker(
                    new Slot276CharacterMessageAppearingWorker(
                        c.ResolveNamed<ISlot276CharacterMessageViewController>("WolfManMessageDecorator")),
                    c.Resolve<Slot276WolfManActionWorker>()),  
                c.Resolve<IStageHolder>(), 
                c.Resolve<Slot276GameStateMachineStates>().WolfMan))
            .As<IStateMachineStateController>()
            .InstancePerLifetimeScope();
        // IsLastWolfMan chooses between win/lose processing followed by sound disabling, feature
        // balance update and the free-spins next step, and win/lose processing alone. The message
        // disappears after either branch.
        builder.Register(c => new WorkerStateMachineController(
                new CompositeSequenceWorker(
                    c.Resolve<Slot276CharacterTotalWinUpdatingWorker>(), 
                    c.Resolve<Slot276WinLineFreeSpinsWorker>(),
                    new ConditionalWorker(
                        new CompositeSequenceWorker(
                            GetWolfManProcessingWorker(c), 
                            c.Resolve<Slot276CharacterSoundDisableWorker>(),
                            c.Resolve<Slot276FeatureBalanceUpdatingWorker>(),
                            c.Resolve<Slot276FreeSpinsNextWorker>()),
                        new CompositeSequenceWorker(
                            GetWolfManProcessingWorker(c)),
                        c.Resolve<IConditionProvider>(),
                        "IsLastWolfMan"), 
                    c.Resolve<Slot276CharacterMessageDisappearingWorker>()
                ),  
                c.Resolve<IStageHolder>(), 
                c.Resolve<Slot276GameStateMachineStates>().EndWolfMan))
            .As<IStateMachineStateController>()
            .InstancePerLifetimeScope();
    }
    /// <summary>
    /// Builds a new ConditionalWorker on each call, so each branch above gets its own instance.
    /// IsWolfManWin chooses between the win and lose workers, which are shared within the lifetime
    /// scope.
    /// </summary>
    private IWorker GetWolfManProcessingWorker(IComponentContext c)
        => new ConditionalWorker(
            c.Resolve<Slot276WolfManWinWorker>(),
            c.Resolve<Slot276WolfManLoseWorker>(),
            c.Resolve<IConditionProvider>(),
            "IsWolfManWin");
}
