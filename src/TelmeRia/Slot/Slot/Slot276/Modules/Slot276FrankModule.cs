/*
 * Wires the Frank character into the Slot276 game through Autofac, with every registration shared
 * within one lifetime scope. A character name convention bound to "Frank" feeds the character
 * state machine behavior, and a message view controller wraps the shared "CharacterMessage"
 * controller together with the Frank payout controller. Four workers receive the character
 * provider and the Frank config's FeatureId. These and other resolved workers are then assembled
 * into three state controllers for the BeginFrank, Frank and EndFrank states. Each controller runs
 * its workers in sequence, with branches chosen by named conditions from IConditionProvider.
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Slot.Slot.Slot276.Characters;
using TelmeRia.Slot.Slot.Slot276.Characters.Frank;
using TelmeRia.Slot.Slot.Slot276.Characters.ViewControllers;
using TelmeRia.Slot.Slot.Slot276.StateMachine;
using Slots.Common.StagesBase;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Slot.Slot.Slot276.WinLines;
using TelmeRia.Slot.Slot.Slot276.FreeSpins;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot276.Modules
{
    public class Slot276FrankModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // The TypedParameter fills the convention's string constructor argument with "Frank".
            // The registration is named so the behavior below can request this exact instance.
            builder.RegisterType<Slot276CharacterNameConvention>()
                .Named<ISlot276CharacterNameConvention>("FrankNameConvention")
                .WithParameter(new TypedParameter(typeof(string), "Frank"))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot276CharacterStateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .WithParameter(ResolvedParameter.ForNamed<ISlot276CharacterNameConvention>("FrankNameConvention"))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot276FrankDynamicPayoutController>()
                .InstancePerLifetimeScope();

            // The decorator receives the named "CharacterMessage" controller and the Frank payout
            // controller. It is registered under its own name and also as the unnamed service, so
            // an unnamed resolve may get it depending on registration order.
            builder.Register(
                    c =>
                        new Slot276FrankMessageViewController(c.Resolve<Slot276FrankDynamicPayoutController>(),
                            c.ResolveNamed<ISlot276CharacterMessageViewController>("CharacterMessage")))
                .Named<ISlot276CharacterMessageViewController>("FrankMessageDecorator")
                .As<ISlot276CharacterMessageViewController>()
                .InstancePerLifetimeScope();

            // AsSelf lets the composites below resolve this worker by its concrete type. With
            // lifetime-scope sharing, that is the same instance exposed through IWorker.
            builder.Register(c =>
                    new Slot276FrankAppearingWorker(c.Resolve<Slot276CharacterProvider>(),
                        c.Resolve<Slot276FrankConfig>().FeatureId))
                .As<IWorker>()
                .AsSelf()
                .InstancePerLifetimeScope();

            builder.Register(c =>
                    new Slot276FrankDisappearingWorker(c.Resolve<Slot276CharacterProvider>(), c.Resolve<Slot276FrankConfig>().FeatureId))
                .As<IWorker>()
                .AsSelf()
                .InstancePerLifetimeScope();
            
            builder.Register(c =>
                new Slot276ElectricityAnimationWorker(c.Resolve<Slot276CharacterProvider>(), c.Resolve<Slot276FrankConfig>().FeatureId))
                .As<IWorker>()
                .AsSelf()
                .InstancePerLifetimeScope();
            
            builder.Register(c =>
                    new Slot276ElectricityAnimationExtraWorker(c.Resolve<Slot276CharacterProvider>(), c.Resolve<Slot276FrankConfig>().FeatureId))
                .As<IWorker>()
                .AsSelf()
                .InstancePerLifetimeScope();
            
            // The BeginFrank sequence plays the background sound, resets the total win and then
            // shows Frank. The whole sequence is gated by the "IsBeginFirstSpinFrank" condition.
            builder.Register(c => new WorkerStateMachineController(new SingleConditionalWorker(
                new CompositeSequenceWorker(
                    c.Resolve<Slot276CharacterBackgroundSoundWorker>(),
                    c.Resolve<Slot276TotalWinResetWorker>(),
                    c.Resolve<Slot276FrankAppearingWorker>()), c.Resolve<IConditionProvider>(), "IsBeginFirstSpinFrank"), c.Resolve<IStageHolder>(), c.Resolve<Slot276GameStateMachineStates>().BeginFrank))
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();
            
            // In the Frank state, progress is reduced before the message appears through the Frank
            // decorator. The "IsFirstSpinFrank" condition then selects one of the two electricity
            // animation workers.
            builder.Register(c => new WorkerStateMachineController(new CompositeSequenceWorker(
                    c.Resolve<Slot276ProgressReducingWorker>(),
                    new Slot276CharacterMessageAppearingWorker(
                        c.ResolveNamed<ISlot276CharacterMessageViewController>("FrankMessageDecorator")),
                    new ConditionalWorker(
                        c.Resolve<Slot276ElectricityAnimationWorker>(),
                        c.Resolve<Slot276ElectricityAnimationExtraWorker>(),
                        c.Resolve<IConditionProvider>(), "IsFirstSpinFrank")
                    ),
                c.Resolve<IStageHolder>(),
                c.Resolve<Slot276GameStateMachineStates>().Frank))
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();

            // EndFrank updates the total win, shows win-line free spins and hides the message. On
            // "IsLastFrank" it branches between removing Frank (sound off, feature balance update,
            // next free spins) and a single DelayWorker paced by IFramePulse.
            builder.Register(c => new WorkerStateMachineController(new CompositeSequenceWorker(
                    c.Resolve<Slot276CharacterTotalWinUpdatingWorker>(),
                    c.Resolve<Slot276WinLineFreeSpinsWorker>(),
                    c.Resolve<Slot276CharacterMessageDisappearingWorker>(),
                    new ConditionalWorker(
                        new CompositeSequenceWorker(
                            c.Resolve<Slot276FrankDisappearingWorker>(),
                            c.Resolve<Slot276CharacterSoundDisableWorker>(),
                            c.Resolve<Slot276FeatureBalanceUpdatingWorker>(),
                            c.Resolve<Slot276FreeSpinsNextWorker>()),
                        new CompositeSequenceWorker(
                            new DelayWorker(c.Resolve<IFramePulse>(), 2)
                        ), c.Resolve<IConditionProvider>(), "IsLastFrank")
                ),
                c.Resolve<IStageHolder>(),
                c.Resolve<Slot276GameStateMachineStates>().EndFrank))
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();
        }
    }
}
