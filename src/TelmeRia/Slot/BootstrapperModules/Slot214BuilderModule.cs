/*
 * An Autofac module that wires the slot 214 game into the container on top of the multi-engine
 * base module's registrations. Nearly every component is per lifetime scope, so all consumers
 * within one scope share a single instance. The three bridge registrations together form the list
 * that both the slot params and the slot switcher receive. The named re-spin detector is routed
 * only into the event sender. The custom config loaded for sub-game 214 supplies the movement
 * duration to both walking-wild components.
 */
using System.Collections.Generic;

using Autofac;
using Autofac.Core;

using TelmeRia.Core.Conditions;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Slot.Footer;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Slot.Slot137.Footer;
using TelmeRia.Slot.Slot.Slot214;
using TelmeRia.PririTix;
using TelmeRia.Slot.Slot.Slot214.Switcher;
using TelmeRia.Slot.Slot.Slot214.Features;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Shared.Slot;
using TelmeRia.Slot.Slot.Slot214.Footer;
using TelmeRia.Slot.Slot.Slot214.Moving;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.Slot.Slot214.Progress;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot214.Animations;
using TelmeRia.Slot.Slot.Slot214.StateMachine;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot214BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Passed to the config manager so it loads the custom config for this game.
        /// </summary>
        private const int SubGameId = 214;
        /// <summary>
        /// Name under which the re-spin detector is registered and later looked up by the event
        /// sender. Both places must use this same key.
        /// </summary>
        private const string ReSpinsActivityEngineDetectorKey = "ReSpinsActivityEngineDetector";

        protected override void Load(ContainerBuilder builder)
        {
            // Runs the base registrations first. In Autofac the last registration of a service
            // wins for a single resolve, so the overrides below take precedence.
            base.Load(builder);

            // One config object per scope. The walking-wild components read MoveToCollideDuration
            // from it.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot214Config>(SubGameId)).InstancePerLifetimeScope();

            // The inactive-icons component and the bridge list given here are the same scoped
            // instances that the switcher below receives.
            builder.Register(c => PostConstructionFactory.Create(() => new Slot214SlotParams(
                                  c.Resolve<Slot214InactiveIconsComponent>(),
                                  c.Resolve<IList<ActivityDetectorBridge>>()
                              ))).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            // The three identical registrations make IList<ActivityDetectorBridge> resolve to
            // three distinct bridges. A plain resolve of the type returns only the last one.
            builder.RegisterType<ActivityDetectorBridge>().InstancePerLifetimeScope();
            builder.RegisterType<ActivityDetectorBridge>().InstancePerLifetimeScope();
            builder.RegisterType<ActivityDetectorBridge>().InstancePerLifetimeScope();
            builder.RegisterType<Slot214LockComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot214LeftInfoPanelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot214RightInfoPanelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot214LeftProgressPanelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot214RightProgressPanelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot214TooltipComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot214BackgroundSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot214CompetitiveFreeSpinsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot214BonusIndicatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot214RespinWinComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot214PreliminaryLineAnimationComponent>().InstancePerLifetimeScope();

            // Wild icon ids are passed as the first array and an empty array as the second.
            builder.Register(c =>
                {
                    return new MultiEngineStickyIconsDrawOrderComponent(
                        Slot214Constants.WildIconIds,
                        new int[] { }
                    );
                }
            ).InstancePerLifetimeScope();

            builder.Register(
                c =>
                {
                    return new Slot214SlotSwitcherComponent(Slot214Constants.RegularEngineIds,
                        c.Resolve<IList<ActivityDetectorBridge>>()
                    );
                }
            ).InstancePerLifetimeScope();

            // Only constructor parameters of type IActivityReSpinDetector get the named detector.
            // The detector is registered below solely under that name, so a plain typed resolve
            // here would not find it.
            builder.RegisterType<Slot214EventSender>()
                .WithParameter(new ResolvedParameter(
                   (pi, _) => pi.ParameterType == typeof(IActivityReSpinDetector),
                   (_, ctx) => ctx.ResolveNamed<IActivityReSpinDetector>(ReSpinsActivityEngineDetectorKey))
                ).InstancePerLifetimeScope();

            // TypedParameter matches by type, so this string fills the constructor's string
            // parameter.
            builder.RegisterType<Slot214FreeSpinsCounterComponent>()
                .WithParameter(TypedParameter.From("fs_counter")).InstancePerLifetimeScope();

            // Like the next two registrations, this supplies a fixed value to every int
            // constructor parameter.
            builder.RegisterType<Slot214WildReelComponent>()
                .WithParameter(TypedParameter.From(14))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot214RandomWildComponent>()
                .WithParameter(TypedParameter.From(18))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot214InactiveIconsComponent>()
                .WithParameter(TypedParameter.From(6))
                .InstancePerLifetimeScope();

            builder.RegisterType<ReSpinsActivityEngineDetector>()
                .Named<IActivityReSpinDetector>(ReSpinsActivityEngineDetectorKey).InstancePerLifetimeScope();

            // Registered both as the response modifier and as itself, so both lookups share one
            // instance per scope.
            builder.RegisterType<Slot214ResponseReelsModifier>().As<IResponseModifier<SpinResponse>>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot214ConditionRegistrar>().As<IConditionRegistrar>().InstancePerLifetimeScope();

            // Overrides the base icon model: any request for DefaultIconModelComponent yields this
            // subclass.
            builder.RegisterType<IconModelComponentWithoutRecreation>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot214FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            // Reuses the slot 137 footer event sender for this game.
            builder.RegisterType<Slot137FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot214PopupEventSenderComponent>().As<PopupEventSenderComponent>().InstancePerLifetimeScope();

            // The game state machine gets -1 for its int parameter and serves as the
            // BaseGameLogicComponent.
            builder
                .RegisterType<Slot214GameStateMachineComponent>()
                .WithParameter(TypedParameter.From(-1))
                .As<BaseGameLogicComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot214RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            // One scoped instance answers both as a line animator and as the free-spin animation.
            builder.RegisterType<Slot214RespinFreeSpinAnimationComponent>().As<ILineAnimator>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();

            // Both walking-wild components take their duration from the same scoped config.
            builder.Register(c => new Slot214WalkingWildFreeSpinsComponent(c.Resolve<Slot214Config>().MoveToCollideDuration)).InstancePerLifetimeScope();
            builder.Register(c => new Slot214SherlokWalkingWildComponent(c.Resolve<Slot214Config>().MoveToCollideDuration)).InstancePerLifetimeScope();
        }
    }
}
