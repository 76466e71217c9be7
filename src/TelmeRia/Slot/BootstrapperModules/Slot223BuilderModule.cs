/*
 * Configures the Autofac container for machine 223 on top of the multi-engine component set. After
 * the base registrations it adds or replaces the graphics params, the custom config, the game
 * state machine, the footer and the reel engines. It also registers the landing animators, the
 * spin, scatter, free-spin and bonus animation components, and the jackpot, progressive,
 * sticky-icon and sound components. Every registration here is InstancePerLifetimeScope, so
 * components resolved inside one slot scope share single instances that are released with that
 * scope.
 */
using Autofac;
using ZALVETIA.Common.UI.Notifications;
using TelmeRia.Core.Factory;
using TelmeRia.Core.Icons;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotEventSenders;
using ContentSystem;
using ContentSystem.Scenes;
using MinigameEngine;
using MinigameEngine.MultiEngine;
using MinigameEngine.MultiEngine.Builders;
using ReelsEngine;
using ReelsEngine.MultiEngine;
using ReelsEngine.MultiEngine.MultiVariant;
using ReelsEngine.MultiEngine.MultiVariant.TransitionStates;
using Slots.Common.API;
using Slots.Common.Core.IconsAnimation.Core;
using Slots.Common.Core.IconsAnimation.Parameters;
using Slots.Common.Core.IconsLogic;
using Slots.Common.Core.IconsLogic.Masters;
using Slots.Common.Core.Legacy.Model;
using Slots.Common.Core.MachineDefinition.Model;
using Slots.Common.Core.SlotDefinition;
using Slots.Common.MultiEngine;
using Slots.Common.MultiEngine.Configuration;
using Slots.Common.MultiEngine.MasterProcessing.IconLogic.SymbolsProcessing;
using Slots.Common.Repositories;
using Slots.Common.Resolution;
using Slots.Common.Utils;
using Slots.Common.Variables;
using System.Collections.Generic;
using TelmeRia.Core.IconsAnimation.Core.Parameters;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.StateMachine;
using TelmeRia.Slot.Slot.Slot3;
using TelmeRia.Slot.Slot.Slot203;
using TelmeRia.Slot.Slot.Slot211;
using TelmeRia.Slot.Slot.Slot223;
using TelmeRia.Slot.Slot.Slot223.Animations;
using TelmeRia.Slot.Slot.Slot223.Progressive;
using TelmeRia.Slot.Slot.Slot223.ScatterGame;
using TelmeRia.Slot.Slot.Slot223.StateMachine;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot223;
using TelmeRia.Slot;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot223BuilderModule : MultiEngineComponentsBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Runs first so every registration below comes later; under Autofac's
            // last-registration-wins rule these become the defaults for any service the base
            // module also registered.
            base.Load(builder);

            // Slot 223 uses the Slot211SlotParams type as its IGraphicsSlotParams, created through
            // PostConstructionFactory from the lambda rather than by Autofac's constructor
            // selection.
            builder.Register(c => 
                    PostConstructionFactory.Create(() => new Slot211SlotParams()))
                .As<IGraphicsSlotParams>().InstancePerLifetimeScope();

            // Loads the custom config once per scope from ISlotConfigManager with the fixed id 223
            // and registers it as Slot223Config itself, so components can take it as a constructor
            // dependency.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot223Config>(223)).InstancePerLifetimeScope();

            builder.RegisterType<Slot223FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();

            builder.RegisterType<IconModelComponentWithoutRecreation>().InstancePerLifetimeScope();

            builder.RegisterType<MultiEngineDefaultReelEngineComponent>().InstancePerLifetimeScope();

            // TypedParameter.From(true) feeds true to the constructor's bool parameter by type;
            // this engine is exposed only as ReelEngineComponentBase, while the default reel
            // engine above stays resolvable by its own type.
            builder.RegisterType<MultiEngineReelEngineComponent>().WithParameter(TypedParameter.From(true)).As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();

            // The generic component is closed over Slot223GameStateMachine<SpinResponse>, which is
            // how this machine's state machine is served as the BaseGameLogicComponent.
            builder.RegisterType<CustomMultiEngineGameStateMachineComponent<Slot223GameStateMachine<SpinResponse>>>().As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<TotalWinAnimationComponent>()
                .InstancePerLifetimeScope();

            // Values are matched by constructor parameter name, so renaming freeSpinSoundName or
            // autoSpinSoundName in the component leaves them unmatched and Autofac can no longer
            // supply those strings.
            builder.RegisterType<AlternativeAutoSpinsSoundComponent>()
                .WithParameter("freeSpinSoundName", "free_spins_fs")
                .WithParameter("autoSpinSoundName", "reels_spin")
                .InstancePerLifetimeScope();

            // The tooltip component type is shared with slot 203 and set up here entirely through
            // named parameters.
            builder.RegisterType<Slot203JackpotTooltipComponent>()
                .WithParameter("buttonName", "btn_jackpot")
                .WithParameter("tooltipName", "tooltip")
                .WithParameter("isShowOnStart", false)
                .InstancePerLifetimeScope();

            builder.RegisterType<StartSlotPopupComponent>().WithParameter("animName", "start").InstancePerLifetimeScope();

            builder.RegisterType<Slot223JackpotComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot223ProgressiveComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot223FreeSpinsSelectorComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot223StickyIconComponent>().InstancePerLifetimeScope();

            builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();

            builder.RegisterType<AdditionalFreeSpinsBgComponent>().InstancePerLifetimeScope();

            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            builder.Register(c => new LandedIconComponent(new List<int>() {1}, "anim", "anticipation")).InstancePerLifetimeScope();
            // The only ILandingAnimator added here; because it is registered after base.Load, it
            // is the default when a single ILandingAnimator is resolved, while
            // IEnumerable<ILandingAnimator> would also include any earlier registrations.
            builder.Register(c => new ParametricSingleLandingAnimationComponent<ParametricLandingAnimator>(false,3, new[] {0, 1, 1, 1, 0},
                new []{1})).As<ILandingAnimator>().InstancePerLifetimeScope();

            // Each machine-specific animation class is exposed as the shared base type, so
            // consumers asking for RegularSpinAnimationComponent, ScatterAnimationComponent,
            // FreeSpinAnimationComponent or BonusAnimationComponent receive the Slot223 versions.
            builder.RegisterType<Slot223RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot223ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot223FreeSpinsAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot223BonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();

            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();

            builder.RegisterType<ProgressiveStateMachineStartBonusComponent>().WithParameter("isClearScreen", true).As<StartBonusComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot223PopupEventSenderComponent>().As<PopupEventSenderComponent>().InstancePerLifetimeScope();

            // The list is created once at registration, so the same List object is handed to the
            // component in every scope, and a change one instance makes to it is seen by the
            // others.
            builder.RegisterType<MultiEngineIconsDrawOrderComponent>()
                .WithParameter("icons", new List<int> {1})
                .InstancePerLifetimeScope();
        }
    }
}
