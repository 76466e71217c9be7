/*
 * Registers with Autofac the services for the Cleo character feature. These are a name convention
 * and state-machine behavior, the wild-reel helpers and workers, and three
 * WorkerStateMachineController instances tied to the BeginCleo, Cleo and EndCleo states. Each
 * controller wraps a composite of container-resolved workers together with the stage holder and
 * its state. Every registration in Load is per lifetime scope, so within one scope the composites
 * share the same worker instances. The lambdas resolve dependencies only when a controller is
 * built, so registration order inside Load does not matter.
 */
namespace TelmeRia.Slot.Slot.Slot276.Modules
{
   using Autofac;
   using Autofac.Core;

   using Monosyne;

   using TelmeRia.Core.BaseGame.GenericStateMachine;
   using TelmeRia.Core.Conditions;
   using TelmeRia.Core.ReelNetAPI;
   using TelmeRia.Shared;
   using TelmeRia.Shared.Slot.SlotCommon;
   using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
   using TelmeRia.Shared.Slot.SlotCommon.Slot276;
   using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
   using TelmeRia.Shared.Slot.WorkersInfra.Workers;
   using TelmeRia.Slot.Slot.Slot276.Characters;
   using TelmeRia.Slot.Slot.Slot276.Characters.Cleo;
   using TelmeRia.Slot.Slot.Slot276.FreeSpins;
   using TelmeRia.Slot.Slot.Slot276.StateMachine;
   using TelmeRia.Slot.Slot.Slot276.WinLines;

   using Slots.Common.StagesBase;


   internal class Slot276CleoModule : Module
   {
      protected override void Load(ContainerBuilder builder)
      {
         base.Load(builder);

         // The string "Cleo" fills the convention's string constructor parameter, and the name key
         // lets the behavior registration below pick this instance out from other conventions of
         // the same interface, such as the Dracula one.
         builder.RegisterType<Slot276CharacterNameConvention>().Named<ISlot276CharacterNameConvention>("CleoNameConvention").InstancePerLifetimeScope().WithParameter(TypedParameter.From("Cleo"));
         // The Dracula module adds the same behavior type under IStateMachineBehavior, and
         // ResolvedParameter binds this copy to the Cleo convention only.
         builder.RegisterType<Slot276CharacterStateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope().WithParameter(ResolvedParameter.ForNamed<ISlot276CharacterNameConvention>("CleoNameConvention"));

         builder.RegisterType<Slot276ReplaceWildsWorker>().InstancePerLifetimeScope();
         builder.RegisterType<Slot276RestoreWildsWorker>().InstancePerLifetimeScope();
         builder.RegisterType<Slot276WildReelController>().InstancePerLifetimeScope();
         builder.RegisterType<Slot276WildReelDataProvider>().InstancePerLifetimeScope();

         builder.RegisterType<Slot276WildDisappearingWorker>().InstancePerLifetimeScope();
         builder.RegisterType<Slot276WildWinLineFreeSpinWorker>().InstancePerLifetimeScope();
         builder.RegisterType<Slot276WildReplaceIconController>().InstancePerLifetimeScope();

         // FeatureId is read from Slot276CleoConfig when the worker is created, not at
         // registration; AsSelf lets the composites below resolve the concrete type.
         builder.Register((c) => new Slot276CleoAppearingWorker(c.Resolve<Slot276CharacterProvider>(), c.Resolve<Slot276CleoConfig>().FeatureId)).AsSelf().As<IWorker>().InstancePerLifetimeScope();
         builder.Register((c) => new Slot276CleoWalkingWorker(c.Resolve<Slot276CleoConfig>().FeatureId, c.Resolve<ISlot276RegularConfig>(), c.Resolve<Slot276CharacterProvider>(), c.Resolve<Slot276WildReelDataProvider>(), c.Resolve<Slot276WildReelController>())).AsSelf().As<IWorker>().InstancePerLifetimeScope();
         builder.Register((c) => new Slot276CleoDisappearingWorker(c.Resolve<Slot276CleoConfig>().FeatureId, c.Resolve<Slot276CharacterProvider>(), c.Resolve<Slot276WildReelDataProvider>())).AsSelf().As<IWorker>().InstancePerLifetimeScope();

         // BeginCleo groups its workers in a parallel composite, and the three controllers share
         // one service and differ only by the state passed last.
         builder.Register((c) => new WorkerStateMachineController(
                                    new CompositeParallelWorker(
                                       c.Resolve<Slot276CharacterBackgroundSoundWorker>(),
                                       c.Resolve<Slot276TotalWinResetWorker>(),
                                       c.Resolve<Slot276CleoAppearingWorker>()),
                                    c.Resolve<IStageHolder>(),
                                    c.Resolve<Slot276GameStateMachineStates>().BeginCleo)).As<IStateMachineStateController>().InstancePerLifetimeScope();

         // The walking worker here and the disappearing worker both take the per-scope
         // Slot276WildReelDataProvider, so they see the same wild-reel data.
         builder.Register((c) => new WorkerStateMachineController(
                                    new CompositeSequenceWorker(
                                       c.Resolve<Slot276CharacterMessageAppearingWorker>(),
                                       c.Resolve<Slot276ProgressReducingWorker>(),
                                       c.Resolve<Slot276ReplaceWildsWorker>(),
                                       c.Resolve<Slot276CleoWalkingWorker>(),
                                       c.Resolve<Slot276CleoDisappearingWorker>()),
                                    c.Resolve<IStageHolder>(),
                                    c.Resolve<Slot276GameStateMachineStates>().Cleo)).As<IStateMachineStateController>().InstancePerLifetimeScope();

         // ConditionalWorker gets two alternatives keyed to "IsLastCleo": the full sequence, with
         // message hiding, sound disabling, balance update and next free spin, or the
         // post-processing alone, which is part of both.
         builder.Register((c) => new WorkerStateMachineController(
                                    new ConditionalWorker(
                                       new CompositeSequenceWorker(
                                          GetPostProcessingCleoWorker(c),
                                          c.Resolve<Slot276CharacterMessageDisappearingWorker>(),
                                          c.Resolve<Slot276CharacterSoundDisableWorker>(),
                                          c.Resolve<Slot276FeatureBalanceUpdatingWorker>(),
                                          c.Resolve<Slot276FreeSpinsNextWorker>()),
                                       GetPostProcessingCleoWorker(c),
                                       c.Resolve<IConditionProvider>(),
                                       "IsLastCleo"),
                                    c.Resolve<IStageHolder>(),
                                    c.Resolve<Slot276GameStateMachineStates>().EndCleo)).As<IStateMachineStateController>().InstancePerLifetimeScope();
      }

      /// <summary>
      /// Returns a new composite on each call, so both branches above hold separate composites
      /// that, within a scope, contain the same per-scope wild workers. The DelayWorker of 100 is
      /// paced by IFramePulse.
      /// </summary>
      private IWorker GetPostProcessingCleoWorker(IComponentContext c)
      {
         return new CompositeSequenceWorker(
             c.Resolve<Slot276CharacterTotalWinUpdatingWorker>(),
             c.Resolve<Slot276WildWinLineFreeSpinWorker>(),
             c.Resolve<Slot276RestoreWildsWorker>(),
             new DelayWorker(c.Resolve<IFramePulse>(), 100),
             c.Resolve<Slot276WildDisappearingWorker>());

      }

   }
}
