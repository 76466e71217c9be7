/*
 * Registers slot 276's progressive feature with Autofac: its state machine behavior, panel view
 * controllers and icon controllers, plus data providers, the scatter win action provider and its
 * animation worker. It also registers the state and transition controllers that use them. The
 * per-feature components get feature ids 0 to 4 as one list. Every registration is per lifetime
 * scope, so the workers composed in the transition lambda are the same instances other components
 * in that scope resolve.
 */
using System.Collections.Generic;
using Autofac;
using Autofac.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Slot.Slot276.Characters;
using TelmeRia.Slot.Slot.Slot276.Progressive;
using TelmeRia.Slot.Slot.Slot276.Progressive.ViewControllers;
using TelmeRia.Slot.Slot.Slot276.StateControllers;
using TelmeRia.Slot.Slot.Slot276.StateMachine;
using TelmeRia.Slot.Slot.Slot276.WinLines;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot276.Modules
{
    public class Slot276ProgressiveModule : Module
    {
        /// <summary>
        /// Five feature ids, 0 through 4. TypedParameter.From matches this list by its type,
        /// List&lt;int&gt;, so it fills whichever constructor parameter of that type each receiving
        /// component declares.
        /// </summary>
        private readonly List<int> _featuresId = new List<int>{0,1,2,3,4} ;
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<Slot276ProgressiveStateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot276GravestonePanelsViewController>()
                .InstancePerLifetimeScope()
                .WithParameter(TypedParameter.From(_featuresId));
            // The single-panel view controllers get no parameters; only the panel-group
            // controllers above and below receive the feature id list.
            builder.RegisterType<Slot276GravestonePanelViewController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot276ProgressPanelsViewController>()
                .InstancePerLifetimeScope()
                .WithParameter(TypedParameter.From(_featuresId));
            builder.RegisterType<Slot276ProgressPanelViewController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot276FlyingIconsController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot276ProgressiveController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot276StickyIconsController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot276FlyIconProvider>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot276ProgressDataProvider>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot276FlightTargetsProvider>()
                .InstancePerLifetimeScope()
                .WithParameter(TypedParameter.From(_featuresId));

            // This is registered both under the ScatterWinActionProvider key and as the default
            // ISlotActionProvider. Its IReelSoundModel parameter comes from the service keyed
            // FreeSpinsSounds, not from the default one.
            builder.RegisterType<Slot276ScatterWinActionProvider>()
                .Named<ISlotActionProvider>(Slot276ModuleConstants.ScatterWinActionProvider)
                .As<ISlotActionProvider>()
                .InstancePerLifetimeScope()
                .WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("FreeSpinsSounds"));

            // The animation worker asks for its provider by key, so it still gets the scatter win
            // provider if a later registration becomes the default ISlotActionProvider.
            builder.RegisterType<Slot276ScatterWinAnimationWorker>()
                .InstancePerLifetimeScope()
                .WithParameter(ResolvedParameter.ForNamed<ISlotActionProvider>(Slot276ModuleConstants.ScatterWinActionProvider));
            builder.Register(c => new Slot276StickyIconController(
                    c.Resolve<SlotUiControlFactory>(),
                    c.Resolve<IIconMovementController>()))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot276ProgressiveByBetComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot276ProgressiveInitComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot276ProgressiveByBetController>()
                .InstancePerLifetimeScope();


            // Transition controller for StopToScatter, indexed by Progressive and Scatter. Its
            // sequence puts the free spins win line worker before the scatter win animation
            // worker.
            builder.Register(c => new WorkerTransitionController(
                        new CompositeSequenceWorker(
                            c.Resolve<Slot276WinLineFreeSpinsWorker>(),
                            c.Resolve<Slot276ScatterWinAnimationWorker>()),
                        c.Resolve<IStageHolder>(),
                        TransitionIndex.FromType<StopToScatter<SpinResponse>>("Progressive", "Scatter")))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot276RegularProgressiveStateController>()
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();
            // The character sounds provider is the fourth component here to take the feature id
            // list.
            builder.RegisterType<Slot276CharacterSoundsProvider>()
                .InstancePerLifetimeScope()
                .WithParameter(TypedParameter.From(_featuresId));

        }
    }
}
