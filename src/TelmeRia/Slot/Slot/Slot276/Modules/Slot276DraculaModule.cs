/*
 * Registers with Autofac the Dracula character feature: its name convention and behavior, idling
 * and appearing workers, bat helpers, a message view decorator, a processing worker, and three
 * WorkerStateMachineController instances for the BeginDracula, Dracula and EndDracula states. The
 * bat position controller, the sticky-bat controller and the movable controller registered last
 * all feed the processing worker, which also reads the data provider that the message decorator
 * uses. Every registration is per lifetime scope, so each of these is one shared instance within a
 * scope.
 */
namespace TelmeRia.Slot.Slot.Slot276.Modules
{
   using Autofac;
   using Autofac.Core;

   using Monosyne;

   using TelmeRia.Core;
   using TelmeRia.Core.BaseGame.GenericStateMachine;
   using TelmeRia.Core.Conditions;
   using TelmeRia.Core.ReelNetAPI;
   using TelmeRia.Shared;
   using TelmeRia.Shared.Slot.SlotCommon;
   using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
   using TelmeRia.Shared.Slot.SlotCommon.Slot276;
   using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
   using TelmeRia.Shared.Slot.WorkersInfra.Workers;
   using TelmeRia.Slot.MultiEngine;
   using TelmeRia.Slot.Scene;
   using TelmeRia.Slot.Slot.Slot276.Characters;
   using TelmeRia.Slot.Slot.Slot276.Characters.ViewControllers;
   using TelmeRia.Slot.Slot.Slot276.Characters.Dracula;
   using TelmeRia.Slot.Slot.Slot276.FreeSpins;
   using TelmeRia.Slot.Slot.Slot276.Movable;
   using TelmeRia.Slot.Slot.Slot276.StateMachine;
   using TelmeRia.Slot.Slot.Slot276.WinLines;

   using Slots.Common.StagesBase;

   public class Slot276DraculaModule : Module
   {
      protected override void Load(ContainerBuilder builder)
      {
         builder.RegisterType<Slot276CharacterNameConvention>().Named<ISlot276CharacterNameConvention>("DraculaNameConvention").InstancePerLifetimeScope().WithParameter(TypedParameter.From("Dracula"));
         // ResolvedParameter ties this behavior to the "DraculaNameConvention" instance just
         // above, separate from the Cleo behavior of the same type.
         builder.RegisterType<Slot276CharacterStateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope().WithParameter(ResolvedParameter.ForNamed<ISlot276CharacterNameConvention>("DraculaNameConvention"));

         builder.Register((c) => new Slot276DraculaIdlingWorker(c.Resolve<Slot276CharacterProvider>(), c.Resolve<Slot276DraculaConfig>().FeatureId)).AsSelf().As<IWorker>().InstancePerLifetimeScope();
         builder.Register((c) => new Slot276DraculaAppearingWorker(c.Resolve<Slot276CharacterProvider>(), c.Resolve<Slot276DraculaConfig>().FeatureId)).AsSelf().As<IWorker>().InstancePerLifetimeScope();

         builder.RegisterType<Slot276BatSourcePositionGenerator>().InstancePerLifetimeScope();
         builder.RegisterType<Slot276BatPositionController>().InstancePerLifetimeScope();
         builder.RegisterType<Slot276DraculaDataProvider>().AsSelf().InstancePerLifetimeScope();

         // Resolves the movable controller registered at the end of Load; the lambda runs at
         // resolution time, so the later registration is still found.
         builder.Register((c) => new Slot276StickyBatController(c.Resolve<SlotUiControlFactory>(), c.Resolve<ISlotAreaItemMovableController<Slot276BatItemUiControl>>())).AsSelf().InstancePerLifetimeScope();
         // Wraps the controller named "CharacterMessage" with the Dracula data provider and scene
         // provider. It is registered under the "DraculaMessageDecorator" key used by the Dracula
         // state and also as the unnamed interface.
         builder.Register((c) => new Slot276DraculaMessageViewController(c.ResolveNamed<ISlot276CharacterMessageViewController>("CharacterMessage"), c.Resolve<Slot276DraculaDataProvider>(), c.Resolve<ISlotSceneProvider>())).Named<ISlot276CharacterMessageViewController>("DraculaMessageDecorator").As<ISlot276CharacterMessageViewController>().InstancePerLifetimeScope();

         // Slot276DraculaConfig is resolved twice, filling two constructor parameters with the
         // same per-scope instance.
         builder.Register(
            (c) => new Slot276DraculaProcessingWorker(
               c.Resolve<IReelEngine>(),
               c.Resolve<IFramePulse>(),
               c.Resolve<Slot276DraculaConfig>(),
               c.Resolve<Slot276DraculaConfig>(),
               c.Resolve<IConditionProvider>(),
               c.Resolve<Slot276DraculaDataProvider>(),
               c.Resolve<IMultiEngineResponseHolder>(),
               c.Resolve<Slot276StickyBatController>(),
               c.Resolve<Slot276BatPositionController>(),
               c.Resolve<Slot276CharacterProvider>(),
               c.Resolve<ISlotAreaItemMovableController<Slot276BatItemUiControl>>()))
               .AsSelf().As<IWorker>().InstancePerLifetimeScope();

         // Unlike the parallel BeginCleo composite, BeginDracula is a sequence;
         // SingleConditionalWorker wraps only the badge-disabling worker, keyed to
         // "IsFreeSpinsStart", with no alternative branch.
         builder.Register((c) => new WorkerStateMachineController(
                                    new CompositeSequenceWorker(
                                       c.Resolve<Slot276CharacterBackgroundSoundWorker>(),
                                       new SingleConditionalWorker(c.Resolve<Slot276DisableBadgeWorker>(), c.Resolve<IConditionProvider>(), "IsFreeSpinsStart"),
                                       c.Resolve<Slot276CharacterMessageDisabledWorker>(),
                                       c.Resolve<Slot276DraculaAppearingWorker>(),
                                       c.Resolve<Slot276DraculaIdlingWorker>()),
                                    c.Resolve<IStageHolder>(),
                                    c.Resolve<Slot276GameStateMachineStates>().BeginDracula)).As<IStateMachineStateController>().InstancePerLifetimeScope();

         // The appearing worker is built here rather than resolved so that it receives the
         // "DraculaMessageDecorator" controller explicitly; the delay after it takes its length
         // from ISlot276DraculaConfig.DelayAfterShowMessage.
         builder.Register((c) => new WorkerStateMachineController(
                                    new CompositeSequenceWorker(
                                       c.Resolve<Slot276ProgressReducingWorker>(),
                                       new Slot276CharacterMessageAppearingWorker(c.ResolveNamed<ISlot276CharacterMessageViewController>("DraculaMessageDecorator")),
                                       new DelayWorker(c.Resolve<IFramePulse>(), c.Resolve<ISlot276DraculaConfig>().DelayAfterShowMessage)),
                                    c.Resolve<IStageHolder>(),
                                    c.Resolve<Slot276GameStateMachineStates>().Dracula)).As<IStateMachineStateController>().InstancePerLifetimeScope();

         // Processing, total-win update, win-line free spins and message hiding come before the
         // condition. The "IsLastDracula" alternatives are the sound, balance and next-free-spins
         // sequence or a zero-length DelayWorker. So, unlike the Cleo end state, the other branch
         // repeats nothing from the full sequence.
         builder.Register((c) => new WorkerStateMachineController(
                                    new CompositeSequenceWorker(
                                       c.Resolve<Slot276DraculaProcessingWorker>(),
                                       c.Resolve<Slot276CharacterTotalWinUpdatingWorker>(),
                                       c.Resolve<Slot276WinLineFreeSpinsWorker>(),
                                       c.Resolve<Slot276CharacterMessageDisappearingWorker>(),
                                       new ConditionalWorker(
                                          new CompositeSequenceWorker(
                                             c.Resolve<Slot276CharacterSoundDisableWorker>(),
                                             c.Resolve<Slot276FeatureBalanceUpdatingWorker>(),
                                             c.Resolve<Slot276FreeSpinsNextWorker>()),
                                          new DelayWorker(c.Resolve<IFramePulse>(), 0),
                                          c.Resolve<IConditionProvider>(),
                                          "IsLastDracula")),
                                    c.Resolve<IStageHolder>(),
                                    c.Resolve<Slot276GameStateMachineStates>().EndDracula)).As<IStateMachineStateController>().InstancePerLifetimeScope();

         // Binds the closed generic controller for Slot276BatItemUiControl to the interface that
         // the sticky-bat controller and the processing worker resolve.
         builder.RegisterType<SlotAreaItemMovableController<Slot276BatItemUiControl>>().As<ISlotAreaItemMovableController<Slot276BatItemUiControl>>().InstancePerLifetimeScope();
      }
   }
}
