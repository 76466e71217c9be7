/*
 * Builds the Autofac registrations for machine 256 on top of a dynamic game-state-machine base
 * module, wiring state controllers, anticipation, feature bet, cash icons, jackpot, landing
 * animations and transition controllers. Most services get one instance per lifetime scope, so
 * collaborators resolved in the same scope share them; popup and free-spin start/end controllers
 * are externally owned instead. A custom config loaded for MachineId feeds many of the
 * registrations, including the anticipation icons, the wild substitute map and the landing icon
 * groups. Several services are registered more than once under the same contract, so consumers
 * that resolve the collection receive all of them, in registration order.
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Core;
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelNetAPI.Details;
using TelmeRia.Core.Sounds;
using TelmeRia.Core.TimeAction;
using TelmeRia.Core.TimeAction.TimeLine;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.BootstrapperModules.GameStateMachine;
using TelmeRia.Shared.BootstrapperModules.Sounds;
using TelmeRia.Shared.BootstrapperModules.Stages;
using TelmeRia.Shared.BootstrapperModules.TimeLine;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Objects;
using TelmeRia.Shared.Objects.TelmeRia.Shared.Objects;
using TelmeRia.Shared.Objects.Data;
using TelmeRia.Shared.Objects.StateMaschine;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Popups.MegaWin.StateMachine;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Anticipation.Calculator;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Shared.Slot.Anticipation.ReelAnticipator;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.Components.CashIcons;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.StateMachineControllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.StateMachineControllers;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot144;
using TelmeRia.Slot.Slot.Slot221;
using TelmeRia.Slot.Slot.Slot221.Jackpot;
using TelmeRia.Slot.Slot.Slot256;
using TelmeRia.Slot.Slot.Slot256.Anticipation;
using TelmeRia.Slot.Slot.Slot256.CashIcon;
using TelmeRia.Slot.Slot.Slot256.FeatureBet;
using TelmeRia.Slot.Slot.Slot256.Transitions;
using TelmeRia.Slot.Slot.Slot256.WinLines;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.GameStateMachine;
using MinigameEngine.Bootstrapping;
using Newtonsoft.Json;
using ReelsEngine;
using Slots.Common.DataTools;
using Slots.Common.GraphicsManager;
using Slots.Common.Sounds;
using Slots.Common.Stages.DynamicStage.SlotMessages;
using Slots.Common.StagesBase;
using Slots.Common.ThirdParty.LogManager.Tools;
using Slots.Common.UI;
using Slots.Common.UI.Footer;
using Slots.Common.UI.Strips;
using Slots.Common.UI.WinEffect;
using Slots.Common.Utils;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.Sounds.Data;
using Monosyne.Content.Services;
using Slots.Common.StagesBase.Template;
using Slots.Common.UI.Footer.TotalWinWithoutLines;
#region



#endregion


namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Autofac module for machine 256; every registration is made in Load, and nothing is resolved
    /// until the container is built and a scope asks for a service.
    /// </summary>
    public class Slot256BuilderModule : DynamicGameStateMachineBuilderModule
    {
        /// <summary>
        /// Name under which the scatter calculator is resolved for the plain
        /// AnticipationController.
        /// </summary>
        private const string ScatterCalculator = "ScatterCalculator";
        private const string WildCalculator = "WildCalculator";
        /// <summary>
        /// Name for the one-chance calculator passed as the second argument of
        /// Slot256AnticipationCalculator.
        /// </summary>
        private const string SpecialCalculator = "SpecialCalculator";
        /// <summary>
        /// Key shared by both inner anticipation controllers, so the composite can resolve them
        /// together as one list.
        /// </summary>
        private const string InnerControllers = "InnerControllers";
        /// <summary>
        /// Key that links the wild substitute action provider to the component that consumes it.
        /// </summary>
        private const string WildSubstituteAction = "WildSubstituteAction";
        /// <summary>
        /// Virtual so a derived module can serve another machine; the value is used both for
        /// loading the custom config and as the machine id passed to the spin requestor, so
        /// overriding it changes both.
        /// </summary>
        protected virtual int MachineId => 256;


        protected override void Load(ContainerBuilder builder)
        {
            // Base registrations run first; for a single resolve Autofac returns the last
            // registration of a service, so registrations below can supersede defaults added
            // earlier.
            base.Load(builder);
            builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();

            builder.RegisterModule<ExtraWinStateBehaviorModule<SpinResponse>>();
            builder.RegisterModule<AnticipationModule>();
            builder.RegisterModule<StateMachineExtraWinPopupModule>();
            builder.RegisterModule<PaytableModule>();
            builder.RegisterType<OutOfCoinsComponent>().InstancePerLifetimeScope();

            // The free-spin start and end state controllers are both exposed as
            // IStateMachineStateController, together with the jackpot state controller further
            // down, so consumers of that service see several implementations.
            builder.RegisterType<FreeSpinsStartStateController>()
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();
            // ExternallyOwned with no scope means a new instance is created on each resolve and
            // the container never disposes it; whoever resolves it must release it.
            builder.RegisterType<FreeSpinsStartPopupController>().ExternallyOwned();

            builder.RegisterType<FreeSpinEndStateController>()
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<FreeSpinsEndPopupController>().ExternallyOwned();

            // Slot256StateMachineBehavior and JackpotStateMachineBehavior share the
            // IStateMachineBehavior contract, so a collection resolve returns both, this one
            // first.
            builder.RegisterType<Slot256StateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();
            builder.RegisterModule<DefaultStartFreeSpinConfigurationModule>();
            builder.RegisterType<FreeSpinStartController>()
                .As<IFreeSpinStartController>()
                .ExternallyOwned();

            builder.RegisterModule<DefaultEndFreeSpinPopupConfigurationModule>();
            builder.RegisterType<FreeSpinsEndController>()
                .As<IFreeSpinsEndController>()
                .ExternallyOwned();


            builder.RegisterType<JackpotStateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();


            // One registration carries both names, so within a scope the scatter and wild lookups
            // return the same shared OnePerReelCalculator instance.
            builder.RegisterType<OnePerReelCalculator>()
                .Named<IAnticipatorCalculator>(ScatterCalculator)
                .Named<IAnticipatorCalculator>(WildCalculator)
                .InstancePerLifetimeScope();

            builder.RegisterType<OneChanceCalculator>()
                .Named<IAnticipatorCalculator>(SpecialCalculator)
                .InstancePerLifetimeScope();
            

            // Unnamed IAnticipatorCalculator registration; the named calculators do not take part
            // in default resolution, so a plain Resolve<IAnticipatorCalculator>() returns this
            // one. The wild icon indices are converted from the graphics params when the instance
            // is built.
            builder.Register((c, p) => new Slot256AnticipationCalculator(
                    c.ResolveNamed<IAnticipatorCalculator>(WildCalculator),
                    c.ResolveNamed<IAnticipatorCalculator>(SpecialCalculator),
                    c.Resolve<IGraphicsSlotParams>().WildIcons.ToConvertedList(i => i.IconIndex)))
                .As<IAnticipatorCalculator>()
                .InstancePerLifetimeScope();

            builder.RegisterType<FreeDoubleXpStmComponent>().InstancePerLifetimeScope();

            // A single scoped Slot256BetManager instance backs GameFeatureManager,
            // FeatureBetFeatureManager and its own type, so feature-bet state is shared by every
            // consumer in the scope.
            builder.RegisterType<Slot256BetManager>()
                .As<GameFeatureManager>()
                .As<FeatureBetFeatureManager>()
                .AsSelf()
                .InstancePerLifetimeScope();
            // Inner anticipation controller for scatter icons: it takes the scatter icon indices
            // and the calculator named for scatters. It is registered before the Slot256
            // controller, so it comes first in the keyed list.
            builder.Register(c => new AnticipationController(
                    c.Resolve<IGraphicsSlotParams>().ScatterIcons.ToConvertedList(i => i.IconIndex),
                    c.ResolveNamed<IAnticipatorCalculator>(ScatterCalculator), c.Resolve<IAnticipationProvider>())).Keyed<IAnticipationController>
                (InnerControllers)
                .InstancePerLifetimeScope();

            // Second inner controller, driven by the configured anticipation icon ids, the default
            // calculator from above and the bet manager.
            builder.Register(c => new Slot256AnticipationController(
                    c.Resolve<Slot256Config>().AnticipationIconIds,
                    c.Resolve<IAnticipatorCalculator>(),
                    c.Resolve<IAnticipationProvider>(),
                    c.Resolve<Slot256BetManager>())).Keyed<IAnticipationController>(InnerControllers)
                .InstancePerLifetimeScope();

            // Resolving the keyed IList collects every IAnticipationController registered under
            // InnerControllers, here two, and wraps them behind the single IAnticipationController
            // service.
            builder.Register(c => new CompositeAnticipationController(
                    c.ResolveKeyed<IList<IAnticipationController>>(InnerControllers), c.Resolve<IAnticipationProvider>()))
                .As<IAnticipationController>()
                .InstancePerLifetimeScope();


            // The reel anticipator factory is tied to the "RegularSounds" sound model and takes
            // both the scatter icon indices and the configured anticipation ids and settings.
            builder.Register(c => new Slot256ReelAnticipatorFactory(
                    c.Resolve<SlotUiControlFactory>(),
                    c.Resolve<IReelEngine>(),
                    c.ResolveKeyed<IReelSoundModel>("RegularSounds"),
                    c.Resolve<IGraphicsSlotParams>().ScatterIcons.ToConvertedList(i => i.IconIndex),
                    c.Resolve<Slot256Config>().AnticipationIconIds,
                    c.Resolve<Slot256Config>().AnticipationConfig, 
                    c.Resolve<ISlotSceneProvider>()))
                .As<IReelAnticipatorFactory>()
                .InstancePerLifetimeScope();


            builder.RegisterType<FeatureBetMultiplierDataProvider>()
                .As<IMultiplierDataProvider>().InstancePerLifetimeScope();

            // The response modifier gets the wild substitute map from the config and is injected
            // into the spin requestor below.
            builder.Register(c => new Slot256ResponseModifier(c.Resolve<Slot256Config>().WildIconsSubstituteMap))
                .As<IResponseModifier<SpinResponse>>()
                .InstancePerLifetimeScope();
            // Built by hand so the response modifier and MachineId can be passed; every other
            // argument comes from the container.
            builder.Register(c => new ModifiableSpinRequestor(
                    c.Resolve<ISpinFacadeProvider>(),
                    c.Resolve<IBetManagerProvider>(),
                    c.Resolve<IMultiplierDataProvider>(),
                    c.Resolve<ICheatAreaProvider>(),
                    MachineId,
                    c.Resolve<IResponseModifier<SpinResponse>>(),
                    c.Resolve<IStageHolder>()))
                .As<ISpinRequestor<SpinResponse>>()
                .InstancePerLifetimeScope();

            // The feature bet controller is exposed both as IFeatureBetController and as itself,
            // so both kinds of lookup share one scoped instance.
            builder.RegisterType<Slot256FeatureBetComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot256FeatureBetController>()
                .As<IFeatureBetController>()
                .AsSelf()
                .InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>()
                .As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot256SlotParams>()
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();
            // The machine config is loaded once per scope and exposed under four contracts, so
            // cash icons, landing icons and paytable cash icons all read the same loaded object.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot256Config>(MachineId))
                .AsSelf()
                .As<ICashIconConfig>()
                .As<ILandingIconsConfig>()
                .As<IMappedPaytableCashIconsConfig>()
                .InstancePerLifetimeScope();

            // Exposes a sub-object of the config under its own type, so consumers can take the
            // anticipation calculator settings directly; it is read from the same scoped config
            // instance.
            builder.Register(c => c.Resolve<Slot256Config>()
                .AnticipationCalculatorConfig).InstancePerLifetimeScope();

            builder.Register(c => c.Resolve<Slot256Config>()
                    .AnticipationConfig)
                .InstancePerLifetimeScope();

            
            
            // The footer is wrapped so it runs with the game state machine over the variant that
            // shows total win without lines.
            builder.RegisterType<FooterWithGameStateMachine<FooterWithTotalWinWithoutLines>>()
                .As<FooterComponent>().InstancePerLifetimeScope();


            // Kept behind a key so it is only supplied where it is requested explicitly, as on the
            // next registration.
            builder.RegisterType<Slot256SubstituteWildActionProvider>()
                .Keyed<ISlotActionProvider>(WildSubstituteAction)
                .InstancePerLifetimeScope();

            // The ResolvedParameter fills the constructor parameter of type ISlotActionProvider
            // with the provider keyed WildSubstituteAction rather than any default.
            builder.RegisterType<Slot256SubstituteWildComponent>()
                .WithParameter(ResolvedParameter.ForKeyed<ISlotActionProvider>(WildSubstituteAction))
                .InstancePerLifetimeScope();
            
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();

            // Flattens every landing icon group into one distinct list; for example groups [1,2]
            // and [2,3] give [1,2,3], so an icon listed under several types is passed once.
            builder.Register(c => new LandedIconComponent(c.Resolve<ILandingIconsConfig>().LandingIcons
                        .SelectMany(kvp => kvp.Value).Distinct().ToList(), "anim", new[] { "anticipation",
                    "transition" }))
                .InstancePerLifetimeScope();

            // Each string is bound by position to the constructor parameter with the same index:
            // "bg" to 0, "bg_0" to 1, "bg_1" to 2 and the last entry to 3.
            builder.RegisterType<CustomBackgroundComponent>()
                .WithParameters(new[] { "bg", "bg_0", "bg_1", "" }.Select((i, index) => new PositionalParameter(index, i)))
                .InstancePerLifetimeScope();

            // First of four ILandingAnimator registrations, each indexing LandingIcons by one
            // LandingIconType. A collection resolve yields all four in order, while a single
            // resolve returns the last one.
            builder.Register(c =>
                    new BaseSingleLandingAnimationComponent<BaseLandingAnimator>(playLandingAfterStopPressed: false,
                        c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.MultiplierIcons].ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            
            builder.Register(c =>
                    new BaseSingleLandingAnimationComponent<BaseLandingAnimator>(playLandingAfterStopPressed: false,
                        c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.JackpotWheel].ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            
            builder.Register(c =>
                    new BaseSingleLandingAnimationComponent<BaseLandingAnimator>(playLandingAfterStopPressed: false,
                        c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.WildMultiplier].ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            
            // The positional false is the same playLandingAfterStopPressed flag named on the three
            // entries above; this entry differs only in using the scatter landing animator type.
            builder.Register(c => new BaseSingleLandingAnimationComponent<Slot144ScatterLandingAnimator>(false,
                    c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.ScatterMultiplier].ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            
            // The animation components, the jackpot tooltip and the popup event sender use Slot221
            // implementations behind the shared base types.
            builder.RegisterType<Slot221RegularAnimationComponent>()
                .As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot221ScatterAnimationComponent>()
                .As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot221BonusAnimationComponent>()
                .As<BonusAnimationComponent>()
                .InstancePerLifetimeScope();


            // Substitutes RightIconModelComponent wherever DefaultIconModelComponent is requested.
            builder.RegisterType<RightIconModelComponent>()
                .As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();


            // The conditions the state machine can evaluate for this machine come from this
            // registrar.
            builder.RegisterType<Slot256ConditionRegistrar>()
                .As<IConditionRegistrar>()
                .InstancePerLifetimeScope();


            // Supplies NewGameStateMachineAdapterComponent wherever BaseGameLogicComponent is
            // requested.
            builder.RegisterType<NewGameStateMachineAdapterComponent>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();


            // Exposed as both the typed cash icon controller interface and itself, so both lookups
            // share the scoped instance.
            builder.RegisterType<Slot256CashIconController>()
                .As<ICashIconsController<Slot256CashIconItem>>()
                .AsSelf()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot256CashIconComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot221JackpotTooltipComponent>().InstancePerLifetimeScope();

            builder.RegisterType<ConditionalRandomSlotSoundComponent>()
                .As<RandomSlotSoundsComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot221PopupEventSenderComponent>()
                .As<PopupEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot256FooterEventSenderComponent>()
                .As<FooterEventSenderComponent>().InstancePerLifetimeScope();


            // Jackpot data provider is available by interface and concrete type, sharing one
            // instance per scope.
            builder.RegisterType<Slot256JackpotDataProviderComponent>().As<IJackpotDataProvider>().AsSelf()
                .InstancePerLifetimeScope();

            builder.RegisterType<JackpotPanel<Slot221JackpotPanelItem>>().As<IJackpotPanel<Slot221JackpotPanelItem>>()
                .InstancePerLifetimeScope();


            // Like the other popup controllers, it is externally owned and created fresh on each
            // resolve.
            builder.RegisterType<Slot256JackpotPopupController>().ExternallyOwned();

            builder.RegisterType<Slot256JackpotComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot256SingleReelStopActionBuilder>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot256JackpotStateController>().As<IStateMachineStateController>()
                .InstancePerLifetimeScope();
            

            // The free-spin stop transition is given the "FreeSpinsSounds" model, while the
            // regular stop below gets "RegularSounds".
            builder.RegisterType<Slot256FreeSpinStopTransitionController>()
                .WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("FreeSpinsSounds"))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
            
            // Named "regularStop" so the reference controller below can reuse it; it is also
            // exposed as an ITransitionController. Both exposures come from one registration, so
            // within a scope they share the instance.
            builder.RegisterType<Slot256RegularStopTransitionController>()
                .WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("RegularSounds"))
                .Named<TransitionControllerBase>("regularStop")
                .As<ITransitionController>()
                .InstancePerLifetimeScope();

            // Reuses the "regularStop" controller for the transition indexed by
            // MakeRequestToStopScatter from "MakeRequest" to "Stop", so that transition is handled
            // by the same regular stop logic.
            builder.RegisterType<ReferenceTransitionController>()
                .WithParameter(ResolvedParameter.ForKeyed<TransitionControllerBase>("regularStop"))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<MakeRequestToStopScatter<SpinResponse>>("MakeRequest", "Stop")))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot256RegularSpinToIdleTransitionController>()
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
            // Named "freeSpinStop" for the reference controller that follows, and also exposed
            // directly as an ITransitionController.
            builder.RegisterType<Slot256StopToFreeSpinTransitionController>()
                .Named<TransitionControllerBase>("freeSpinStop")
                .As<ITransitionController>()
                .InstancePerLifetimeScope();

            // Same pattern as above: the "freeSpinStop" controller is reused for the
            // StopToEndFreeSpin transition from "Stop" to "EndOfFreeSpins".
            builder.RegisterType<ReferenceTransitionController>()
                .WithParameter(ResolvedParameter.ForKeyed<TransitionControllerBase>("freeSpinStop"))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<StopToEndFreeSpin<SpinResponse>>("Stop", "EndOfFreeSpins")))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot256StopToScatterController>()
                .As<ITransitionController>()
                .InstancePerLifetimeScope();

            // The three win-line action providers share one contract and differ in sound model:
            // regular and scatter providers get "RegularSounds", the free-spin provider gets
            // "FreeSpinsSounds". A collection resolve returns them in this order.
            builder.RegisterType<Slot256RegularWinLineActionProvider>()
                .WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("RegularSounds"))
                .As<ISlotActionProvider<WinLineActionType>>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot256FreeSpinLineActionProvider>()
                .WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("FreeSpinsSounds"))
                .As<ISlotActionProvider<WinLineActionType>>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot256ScatterWinLineActionProvider>()
                .WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("RegularSounds"))
                .As<ISlotActionProvider<WinLineActionType>>()
                .InstancePerLifetimeScope();
        }
    }
}
