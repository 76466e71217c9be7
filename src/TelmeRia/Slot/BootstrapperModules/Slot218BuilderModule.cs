/*
 * Configures the Autofac container for the Slot218 game on top of the multi-engine defaults from
 * the base module. It adds modules for the extra-win popup and a generic game state machine over
 * SpinResponse, several state machine behaviors, and the game's reel, animation, sound, jackpot,
 * progressive and egg tetris components. Most registrations use InstancePerLifetimeScope, so every
 * consumer in one scope shares one instance. Lambda registrations supply fixed constructor
 * arguments such as icon id lists, asset names and scale vectors.
 */
using Autofac;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.BootstrapperModules.GameStateMachine;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Shared.Slot.RespinsSlot.ExtraWin;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.Slot.Slot124;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot178;
using TelmeRia.Slot.Slot.Slot189.Animations;
using TelmeRia.Slot.Slot.Slot200;
using TelmeRia.Slot.Slot.Slot218;
using TelmeRia.Slot.Slot.Slot218.Animations;
using TelmeRia.Slot.Slot.Slot218.Conditions;
using TelmeRia.Slot.Slot.Slot218.DataProvider;
using TelmeRia.Slot.Slot.Slot218.EggTetris;
using TelmeRia.Slot.Slot.Slot218.IconsPriceProvider;
using TelmeRia.Slot.Slot.Slot218.Progressive;
using TelmeRia.Slot.Slot.Slot218.Respins;
using TelmeRia.Slot.Slot.Slot245;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.SoundsComponents;
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.PririTix;
using Monosyne;
using Slots.Common.StagesBase;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot218BuilderModule : MultiEngineComponentsBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Runs first so the base multi-engine registrations exist before this module adds its
            // own; in Autofac the last registration of a service becomes its default, so later
            // registrations here win single-instance resolution of any service the base also
            // registers.
            base.Load(builder);

            builder.RegisterModule<ExtraWinPopupModule>();
            builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();
            builder.RegisterModule<ExtraWinStateBehaviorModule<SpinResponse>>();
            // These three behaviors are all registered as IStateMachineBehavior, so a consumer
            // asking for a collection receives every one of them, while a single resolve returns
            // the last one registered.
            builder.RegisterType<ExtraWinStateTransitionBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();
            builder.RegisterType<ReSpinGameStateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();
            builder.RegisterType<ReSpinExtraWinStateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();
            builder.RegisterType<MultiEngineDefaultReelEngineComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RespinsAutoSpinAnimationComponent>().As<SlotCommon.SpinGameLogicComponentListener>().InstancePerLifetimeScope();
            builder.RegisterType<TelmeRia.Slot.Components.RespinExperienceComponent>().As<TelmeRia.Slot.Components.ExperienceComponent>().InstancePerLifetimeScope();
            builder.RegisterType<TelmeRia.Slot.Components.LandingAnimator.CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<StartSlotPopupComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot137SoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ConditionalRandomSlotSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot218ConditionRegistrar>().As<IConditionRegistrar>().InstancePerLifetimeScope();
            builder.RegisterType<Slot218FooterComponent>().As<TelmeRia.Slot.Footer.FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot200IconModelComponentWithoutRecreation>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot218RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot218MultiEngineRespinFreeSpinAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
            // AsSelf plus the interface means the concrete type and ISlot218ResponseProvider
            // resolve to the same instance within a scope, so components injected with either see
            // the same response state.
            builder.RegisterType<Slot218ResponseProvider>().AsSelf().As<ISlot218ResponseProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot218ResponseCorrector>().InstancePerLifetimeScope();
            builder.RegisterType<Slot178FreeSpinsBgComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot245GameStateMachineComponent<SpinResponse>>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot218FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            // As with the response provider, the same animator instance serves requests for the
            // concrete type and for IRespinsAnimator in one scope; the same pattern holds for the
            // icon value provider, tetris animator and progressive animator below.
            builder.RegisterType<Slot218RespinsAnimator>().AsSelf().As<IRespinsAnimator>().InstancePerLifetimeScope();
            builder.RegisterType<Slot218IconsValueProvider>().AsSelf().As<IIconsValueProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot218ReelIconsValueComponent>().InstancePerLifetimeScope();
            builder.RegisterType<IconsValueControllerFactory>().As<IIconsValueControllerFactory>().InstancePerLifetimeScope();
            builder.RegisterType<Slot218TetrisAnimator>().AsSelf().As<ITetrisAnimator>().InstancePerLifetimeScope();
            builder.RegisterType<Slot218ProgressiveAnimator>().AsSelf().As<ISlot218ProgressiveAnimator>().InstancePerLifetimeScope();
            builder.RegisterType<Slot218TetrisController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot218Switcher>().InstancePerLifetimeScope();

            builder.RegisterType<Slot218JackpotsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot218ProgressiveComponent>().InstancePerLifetimeScope();

            builder.Register(c => new ScaleComponent(new Vector2D(0f, 0f), new Vector2D(1.03f, 1.03f))).InstancePerLifetimeScope();
            builder.Register(c => new Slot218MultiEngineIconEnumeratorComponent(new Range(1, 12), 39)).As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            // Resolving IList<ILandingAnimator> uses Autofac's implicit collection support, so the
            // scatter component receives both landing animators registered at the end of this
            // method, in registration order.
            builder.Register(c => new Slot189ScatterAnimationComponent(c.Resolve<IList<ILandingAnimator>>(), 0)).As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.Register(c => new CustomBackgroundComponent("bg_top", "bg_0", "bg_1", "bg_2")).InstancePerLifetimeScope();
            // The inactivity detector is built inside the lambda, so each player instance gets its
            // own detector rather than one resolved from the container.
            builder.Register(c => new Slot218RespinWinLinesPlayer(new ReSpinsInactivityEngineDetector())).InstancePerLifetimeScope();
            // The icon operations and actions helper are constructed here and not resolved, so
            // they are private to this nudging component and never shared with other
            // registrations.
            builder.Register(c => new Slot124OrdinaryNudgingComponent(new Slot124IconOperationsComponent(), new Slot218SlotActionsHelper(), new List<int> { 13 })).InstancePerLifetimeScope();
            // No lifetime is set, so Autofac's default of instance per dependency applies and each
            // resolve of ITetris builds a fresh EggTetris over the egg icon ids.
            builder.Register(c => new EggTetris(5, 3, Slot218Constants.AllEggsIconIds)).As<ITetris>();
            builder.Register(c => PostConstructionFactory.Create(() => new Slot218SlotParams())).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.Register(c => new Slot218MultiEngineDefaultReelEngineComponent(0)).InstancePerLifetimeScope();
            // The collection initializer first copies every egg icon id, then appends 1, so the
            // draw order list holds the egg ids followed by 1.
            builder.Register(c => new MultiEngineStickyIconsDrawOrderComponent(
                new List<int>(Slot218Constants.AllEggsIconIds)
                {
                    1,
                },
                Array.Empty<int>())).InstancePerLifetimeScope();
            // Every dependency is resolved from the current scope; CurrentSlotId is read once when
            // the requestor is built, so a later change to the stored slot id does not reach an
            // already created requestor in that scope.
            builder.Register(c => new MultiEngineSpinRequestor(
                c.Resolve<ISpinFacadeProvider>(),
                c.Resolve<ICheatAreaProvider>(),
                c.Resolve<IMultiplierDataProvider>(),
                c.Resolve<IBetManagerProvider>(),
                c.Resolve<IStageHolder>(),
                c.Resolve<IMultiEngineResponseHolder>(),
                c.Resolve<IMultiEngineReelMapping>(),
                c.Resolve<IMultiReelEngine>(),
                c.Resolve<IMultiEngineSlotParams>(),
                c.Resolve<IResponseProvider<SpinResponse>>(),
                c.Resolve<ICurrentSlotIdStorage>().CurrentSlotId)).As<ISpinRequestor<SpinResponse>>().InstancePerLifetimeScope();
            builder.Register(c => new Slot218JackpotTooltipComponent(c.Resolve<ISlot218ResponseProvider>(), "btn_jackpot", "tooltip", false)).InstancePerLifetimeScope();
            // Concat places 1 ahead of the egg icon ids, so the landed icon list starts with 1 and
            // then lists every egg id.
            builder.Register(c => new LandedIconComponent(Enumerable.Concat(new List<int>{1}, Slot218Constants.AllEggsIconIds).ToList(), "anim", new[] { "anticipation" })).InstancePerLifetimeScope();
            // Two ILandingAnimator registrations coexist: this one is set up with icon 1 and the
            // next with the egg icon ids, and both reach collection consumers such as the scatter
            // component.
            builder.Register(c => new BaseLandingAnimationComponent<ConditionalLandingAnimator>(Slots.Common.Utils.TypeExtensions.GetArray<int>(0), false, new[] { 1 })).As<ILandingAnimator>().InstancePerLifetimeScope();
            builder.Register(c => new BaseLandingAnimationComponent<Slot218EggsConditionalLandingAnimator>(Slots.Common.Utils.TypeExtensions.GetArray<int>(0), false, Slot218Constants.AllEggsIconIds.ToArray())).As<ILandingAnimator>().InstancePerLifetimeScope();
        }
    }
}
