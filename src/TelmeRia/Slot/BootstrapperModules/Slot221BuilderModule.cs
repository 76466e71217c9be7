/*
 * Registers the Autofac services for slot machine 221 on top of the registrations made by the base
 * state-machine builder module. Load calls the base first and then adds machine-specific types,
 * many of them exposed as shared base classes or interfaces so that consumers of those services
 * receive the 221 versions. A custom config, loaded by machine id, is exposed through several
 * config interfaces and read by lambda registrations that build the reel modifier, the landing
 * components and the bonus pieces. Cash icon animation controllers are registered under
 * Slot221CashIconAnimationType keys, and the bonus, cash icon and jackpot components each pick
 * theirs by key. Every registration made directly here is per lifetime scope, so consumers within
 * one scope share one instance.
 */
using System.Linq;
using Autofac;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Footer;
using TelmeRia.Shared.Slot.SlotCommon.IconEnumerator;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.Components.InGameBonus;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.Slot;
using TelmeRia.Slot.Slot.Slot144;
using TelmeRia.Slot.Slot.Slot221;
using TelmeRia.Slot.Slot.Slot221.Bonus;
using TelmeRia.Slot.Slot.Slot221.FeatureBet;
using TelmeRia.Slot.Slot.Slot221.FreeSpins;
using TelmeRia.Slot.Slot.Slot221.Jackpot;
using TelmeRia.Slot.Slot.Slot221.Match3;
using TelmeRia.Slot.Slot.Slot221.Nudging;
using TelmeRia.Slot.Slot.Slot221.ScatterPay;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Scene.V2.Common;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    ///     Модуль внедрения зависимостей.
    /// </summary>
    public class Slot221BuilderModule : DynamicGameStateMachineBuilderModule
    {
        /// <summary>
        /// Virtual so that a derived module can reuse these registrations for another machine; the
        /// value is read lazily inside the config lambda, so an override takes effect at resolve
        /// time.
        /// </summary>
        protected virtual int MachineId => 221;

        /// <summary>
        ///     Внедрение зависимостей.
        /// </summary>
        /// <param name="builder">Контейнер.</param>
        protected override void Load(ContainerBuilder builder)
        {
            //Общие параметры

            base.Load(builder);

            builder.RegisterType<Slot221SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterModule<ExtraWinPopupModule>();

            // A single component exposed under three service types, so within one scope, resolving
            // the bet manager directly or as either feature manager base yields the same object.
            builder.RegisterType<Slot221BetManager>()
                .AsSelf()
                .As<FeatureBetFeatureManager>()
                .As<GameFeatureManager>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot221SpinAgainPopupController>().InstancePerLifetimeScope();

            // The config is loaded once per scope through ISlotConfigManager using MachineId, and
            // all five config interfaces resolve to that same instance.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot221CustomConfig>(MachineId))
                .AsSelf()
                .As<ISlot221CashIconConfig>()
                .As<ILandingIconsConfig>()
                .As<ISlot221JackpotConfig>()
                .As<ISlot221BonusConfig>()
                .As<ISlot221LowIconsConfig>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot221IconProgressFactory>().InstancePerLifetimeScope();

            // Built by hand because one argument must be the keyed animation controller for the
            // Bonus key, which the registration near the end of Load maps to
            // Slot221JackpotIconCashAnimationController; the bonus controller it takes comes from
            // the InGameBonusControllerBase registration below.
            builder.Register(c => new Slot221StartBonusComponent(
                    c.Resolve<InGameBonusControllerBase<Slot221BonusResult>>(),
                    c.Resolve<ISlot221BonusConfig>(),
                    c.ResolveKeyed<ISlot221CashIconAnimationController>(Slot221CashIconAnimationType.Bonus),
                    c.Resolve<IFooterFreeSpinsTotalWinController>(),
                    c.Resolve<ISpinStopFooter>(),
                    c.Resolve<IConditionProvider>()
                ))
                .As<StartBonusComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<FooterWithGameStateMachine<FooterWithTotalWinWithoutLines>>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot221InGameProcessorFactory>()
                .AsSelf()
                .As<IInGameProcessorFactory<object, Slot221BonusItemResult>>()
                .InstancePerLifetimeScope();
            // Exposed only through the generic base closed over Slot221BonusResult, which is the
            // type the start-bonus lambda resolves.
            builder.RegisterType<Slot221InGameBonusController>().As<InGameBonusControllerBase<Slot221BonusResult>>()
                .InstancePerLifetimeScope();

            // Provides the IJackpotDataProvider that Slot221JackpotComponent receives further
            // down.
            builder.RegisterType<Slot221JackpotDataProvider>()
                .AsSelf()
                .As<IJackpotDataProvider>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<StartSlotPopupComponent>().InstancePerLifetimeScope();
           
            // The enumerator is given two modifiers in this order: the 221 modifier built from the
            // config's low icon list, then a null modifier.
            builder.Register(c => new ModifiableIconEnumeratorComponent(
                    new Slot221ViewReelsModifier(c.Resolve<ISlot221LowIconsConfig>().LowIcons),
                    new NullViewReelsModifier()
                ))
                .As<IconEnumeratorComponent>()
                .InstancePerLifetimeScope();

            // Registered as a lambda so that the constant true can be passed to the generic reel
            // engine component's constructor.
            builder.Register(c => new ReelEngineComponent<Slot221ReelEngine>(true))
                .As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            // Flattens the icon lists of every landing icon type into one list without duplicates;
            // for example, Scatter [A, B] and Jackpot [B, C] become [A, B, C], because Distinct
            // keeps first occurrences in order.
            builder.Register(c => new LandedIconComponent(c.Resolve<ILandingIconsConfig>().LandingIcons.SelectMany(kvp => kvp.Value).Distinct().ToList(), "anim", "anticipation"))
                .InstancePerLifetimeScope();

            // Each string is bound to the constructor parameter at its array index (0 "bg", 1
            // "bg_0", 2 "bg_1", 3 the skin name), so reordering the array changes which parameter
            // receives which value.
            builder.RegisterType<CustomBackgroundComponent>()
                .WithParameters(
                    new[] { "bg", "bg_0", "bg_1", AppRule.SkinName }
                         .Select((i, index) => new PositionalParameter(index, i)))
                .InstancePerLifetimeScope();
            // This and the next line both register ILandingAnimator; Autofac keeps both, returning
            // both for IEnumerable<ILandingAnimator> and only the later one for a single resolve.
            // This one animates scatter icons with the animator type from slot 144.
            builder.Register(c => new BaseSingleLandingAnimationComponent<Slot144ScatterLandingAnimator>(false, c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.Scatter].ToArray())).As<ILandingAnimator>().InstancePerLifetimeScope();
            // Uses the generic base animator for the icons the config lists under the Jackpot
            // landing type.
            builder.Register(c => new BaseSingleLandingAnimationComponent<BaseLandingAnimator>(false, c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.Jackpot].ToArray())).As<ILandingAnimator>().InstancePerLifetimeScope();
            // The lines from here to the condition registrar replace base-module component types
            // with 221 implementations by registering them as the base type.
            builder.RegisterType<ReferenceAnticipatorsActivatorComponent>()
                .As<AnticipatorsActivatorComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<RightIconModelComponent>()
                .As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot221RegularAnimationComponent>()
                .As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot221ScatterAnimationComponent>()
                .As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot221FreeSpinsAnimationComponent>()
                .As<FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot221BonusAnimationComponent>()
                .As<BonusAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot221ConditionRegistrar>()
               .As<IConditionRegistrar>()
               .InstancePerLifetimeScope();

            builder.RegisterType<StartSlotPopupComponent>().InstancePerLifetimeScope();


            builder.RegisterType<Slot221FeatureBetComponent>()
                .InstancePerLifetimeScope();

            // Supplies the feature-bet state machine wherever BaseGameLogicComponent is requested.
            builder.RegisterType<FeatureBetGameStateMachineComponent>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();

            // Registered under the generic interface closed over Slot221CashIconItem, which is
            // what the cash icon component lambda below resolves.
            builder.RegisterType<Slot221CashIconController>().As<ICashIconsController<Slot221CashIconItem>>()
                .InstancePerLifetimeScope();

            // Takes two keyed animation controllers, first Regular and then FreeSpin, so each
            // controller is chosen by its key rather than by argument type.
            builder.Register(c => new Slot221CashIconComponent(c.Resolve<ICashIconsController<Slot221CashIconItem>>(),
                    c.Resolve<ISlot221CashIconConfig>(),
                    c.ResolveKeyed<ISlot221CashIconAnimationController>(Slot221CashIconAnimationType.Regular),
                    c.ResolveKeyed<ISlot221CashIconAnimationController>(Slot221CashIconAnimationType.FreeSpin)))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot221NudgingComponent>()
    .InstancePerLifetimeScope();

            builder.RegisterType<Slot221JackpotDataProvider>()
                .AsSelf()
                .As<IJackpotDataProvider>()
                .InstancePerLifetimeScope();
            // Takes the controller keyed Jackpot, together with the jackpot panel registered a few
            // lines below.
            builder.Register(c => new Slot221JackpotComponent(
                    c.Resolve<IJackpotDataProvider>(),
                    c.ResolveKeyed<ISlot221CashIconAnimationController>(Slot221CashIconAnimationType.Jackpot),
                    c.Resolve<ISlot221JackpotConfig>(),
                    c.Resolve<IJackpotPanel<Slot221JackpotPanelItem>>()))
                .InstancePerLifetimeScope();

            //Панель джекпота
            builder.RegisterType<Slot221JackpotTooltipComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<JackpotPanel<Slot221JackpotPanelItem>>()
                .As<IJackpotPanel<Slot221JackpotPanelItem>>()
                .InstancePerLifetimeScope();

            builder.RegisterType<ConditionalRandomSlotSoundComponent>()
            .As<RandomSlotSoundsComponent>()
            .InstancePerLifetimeScope();

            builder.RegisterType<Slot221PopupEventSenderComponent>()
                .As<PopupEventSenderComponent>()
                .InstancePerLifetimeScope();

            // The four keys map to three controller types; Regular and FreeSpin each get their own
            // type.
            builder.RegisterType<Slot221RegularCashIconAnimationController>()
    .Keyed<ISlot221CashIconAnimationController>(Slot221CashIconAnimationType.Regular)
    .InstancePerLifetimeScope();

            builder.RegisterType<Slot221FreeSpinCashIconAnimationController>()
                .Keyed<ISlot221CashIconAnimationController>(Slot221CashIconAnimationType.FreeSpin)
                .InstancePerLifetimeScope();

            // One registration under two keys, so within a scope the Jackpot and Bonus keys return
            // the same controller instance, shared by the jackpot component and the start-bonus
            // component.
            builder.RegisterType<Slot221JackpotIconCashAnimationController>()
                .Keyed<ISlot221CashIconAnimationController>(Slot221CashIconAnimationType.Jackpot)
                .Keyed<ISlot221CashIconAnimationController>(Slot221CashIconAnimationType.Bonus)
                .InstancePerLifetimeScope();
        }
    }
}
