/*
 * Extends the Slot190 container setup for machine 191. It runs the inherited registrations first,
 * then adds or replaces the animation, game state machine, icon dimming, scatter minigame and
 * nudging components. Autofac resolves the last registration for a service by default, so each
 * registration here overrides any registration for the same service in the base Load.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine.StateMachine;
using TelmeRia.Slot.Slot.Slot124;
using TelmeRia.Slot.Slot.Slot190;
using TelmeRia.Slot.Slot.Slot191;
using TelmeRia.Slot.Slot.Slot191.StateMachine;
using Slots.Common.StagesBase;
using TelmeRia.Slot.MultiEngine;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot191BuilderModule : Slot190BuilderModule
    {
        protected override int MachineId => 191;

        protected override void Load(ContainerBuilder builder)
        {
            // Must run first so the registrations below come later and take precedence over the
            // inherited ones.
            base.Load(builder);

            builder.RegisterType<Slot191RespinFreeSpinAnimationComponent>()
                .As<FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<NullSlotActionsHelper>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot190IconOperationsComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<CustomMultiEngineGameStateMachineComponent<Slot191GameStateMachine<TelmeRia.Core.ReelNetAPI.SpinResponse>>>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot191DimmedIconsComponent>()
                .WithParameter(TypedParameter.From(Slot190Constants.RegularIconIds.Concat(new[] { 15, 0, 17 })))
                .InstancePerLifetimeScope();

            builder.Register(c => new Slot191RespinFreeSpinScatterMinigameComponent(
                    17,
                    Slot190Constants.ScatterCountToFreeSpins,
                    Slot190Constants.ScatterCountToRespins,
                    c.Resolve<IStageHolder>())
            ).InstancePerLifetimeScope();

            // Resolves the two components registered above, so it shares their instances within
            // the same scope.
            builder.Register(c => new Slot124OrdinaryNudgingComponent(
                c.Resolve<Slot190IconOperationsComponent>(),
                c.Resolve<NullSlotActionsHelper>(),
                new List<int> { 14 })
            ).InstancePerLifetimeScope();
        }
    }

}
