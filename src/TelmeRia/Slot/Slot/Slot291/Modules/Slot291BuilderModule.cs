/*
 * Autofac module that wires slot 291 mostly from slot-221 components, with its own jackpot data
 * provider swapped in. It adds its registrations after the base module's, and each of them is per
 * lifetime scope, so components resolved within one scope share instances. The custom config is
 * loaded once per scope for the current slot id and is exposed through several config interfaces
 * that the lambda registrations read. Cash-icon animation controllers are registered by key and
 * picked out by the bonus, cash-icon and jackpot components. Lambda bodies run only at resolve
 * time, so registration order inside this method does not matter for those dependencies.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Components.InGameBonus;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.Footer;
using TelmeRia.Shared.Slot.SlotCommon.IconEnumerator;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.Slot.Slot144;
using TelmeRia.Slot.Slot.Slot221;
using TelmeRia.Slot.Slot.Slot221.FeatureBet;
using TelmeRia.Slot.Slot.Slot221.ScatterPay;
using TelmeRia.Slot.Slot.Slot221.Bonus;
using TelmeRia.Slot.Slot.Slot221.Jackpot;
using TelmeRia.Slot.Slot.Slot291.Jackpots;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Components;
using TelmeRia.Shared.Slot.SlotCommon;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot291.Modules
{
    public class Slot291BuilderModule : DynamicGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Runs first so that later registrations for the same service win when a single
            // instance is resolved, because Autofac uses the last registration.
            base.Load(builder);

            builder.RegisterType<Slot221SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();

            builder.RegisterModule<ExtraWinPopupModule>();

            // One registration exposed as three services, so all three resolve to the same bet
            // manager within a scope.
            builder.RegisterType<Slot221BetManager>().As<FeatureBetFeatureManager>().AsSelf().As<GameFeatureManager>().InstancePerLifetimeScope();
            
            builder.RegisterType<Slot221SpinAgainPopupController>().InstancePerLifetimeScope();

            // Loaded by the current slot id when first resolved. Since this is one registration,
            // all five config interfaces share that single loaded object per scope.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot221CustomConfig>(c.Resolve<ICurrentSlotIdStorage>().CurrentSlotId)).AsSelf()
                .As<ISlot221CashIconConfig>()
                .As<ILandingIconsConfig>()
                .As<ISlot221JackpotConfig>()
                .As<ISlot221BonusConfig>()
                .As<ISlot221LowIconsConfig>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot221IconProgressFactory>().InstancePerLifetimeScope();

            // Takes the Bonus-keyed animation controller, which shares one registration with the
            // Jackpot key at the end of Load.
            builder.Register(c => new Slot221StartBonusComponent(
                    c.Resolve<InGameBonusControllerBase<Slot221BonusResult>>(),
                    c.Resolve<ISlot221BonusConfig>(),
                    c.ResolveKeyed<ISlot221CashIconAnimationController>(Slot221CashIconAnimationType.Bonus),
                    c.Resolve<IFooterFreeSpinsTotalWinController>(),
                    c.Resolve<ISpinStopFooter>(),c.Resolve<IConditionProvider>()))
                .As<StartBonusComponent>().InstancePerLifetimeScope();


            builder.RegisterType<FooterWithGameStateMachine<FooterWithTotalWinWithoutLines>>().As<FooterComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot221InGameProcessorFactory>().As<IInGameProcessorFactory<object, Slot221BonusItemResult>>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot221InGameBonusController>().As<InGameBonusControllerBase<Slot221BonusResult>>().InstancePerLifetimeScope();
            builder.RegisterType<Slot291JackpotDataProvider>().As<IJackpotDataProvider>().AsSelf().InstancePerLifetimeScope();

            builder.RegisterType<StartSlotPopupComponent>().InstancePerLifetimeScope();

            // The low-icon modifier gets its icon list from the custom config; the second modifier
            // is a null implementation.
            builder.Register(c => new ModifiableIconEnumeratorComponent(
                new Slot221ViewReelsModifier(
                    c.Resolve<ISlot221LowIconsConfig>().LowIcons),
                new NullViewReelsModifier()))
                .As<IconEnumeratorComponent>().InstancePerLifetimeScope();

            builder.Register(c => new ReelEngineComponent<Slot221ReelEngine>(true)).As<ReelEngineComponentBase>().InstancePerLifetimeScope();

            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();

            // Flattens every landing-icon list across all types and removes duplicates, so Scatter
            // [1] and Special [1, 5] yield [1, 5].
            builder.Register(c => new LandedIconComponent(c.Resolve<ILandingIconsConfig>().LandingIcons
                    .SelectMany(kvp => kvp.Value).Distinct().ToList(),"anim","anticipation"))
                .InstancePerLifetimeScope();

            // The four strings become positional constructor arguments 0 to 3 in array order, so
            // reordering them changes which argument gets each value.
            builder.RegisterType<CustomBackgroundComponent>().WithParameters(new[] { "bg", "bg_0", "bg_1", "" }
                .Select((i, index) => new PositionalParameter(index, i))).InstancePerLifetimeScope();

            // Both landing animators are registered as ILandingAnimator: resolving
            // IEnumerable<ILandingAnimator> yields both, while a single resolve gets the later
            // Special one.
            builder.Register(c => new BaseSingleLandingAnimationComponent<Slot144ScatterLandingAnimator>(false, c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.Scatter].ToArray()))
                .As<ILandingAnimator>().InstancePerLifetimeScope();
            
            builder.Register(c => new BaseSingleLandingAnimationComponent<BaseLandingAnimator>(false, c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.Special].ToArray()))
                .As<ILandingAnimator>().InstancePerLifetimeScope();

            builder.RegisterType<ReferenceAnticipatorsActivatorComponent>().As<AnticipatorsActivatorComponent>().InstancePerLifetimeScope();

            builder.RegisterType<RightIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot221RegularAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot221ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot221FreeSpinsAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot221BonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot221ConditionRegistrar>().As<IConditionRegistrar>().InstancePerLifetimeScope();

            builder.RegisterType<StartSlotPopupComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot221FeatureBetComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FeatureBetGameStateMachineComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();

            // The cash icon component below resolves this controller together with the Regular-
            // and FreeSpin-keyed animation controllers.
            builder.RegisterType<Slot221CashIconController>().As<ICashIconsController<Slot221CashIconItem>>().InstancePerLifetimeScope();
            builder.Register(c => new Slot221CashIconComponent(c.Resolve<ICashIconsController<Slot221CashIconItem>>(), 
                c.Resolve<ISlot221CashIconConfig>(), 
                c.ResolveKeyed<ISlot221CashIconAnimationController>(Slot221CashIconAnimationType.Regular),
                c.ResolveKeyed<ISlot221CashIconAnimationController>(Slot221CashIconAnimationType.FreeSpin)))
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot221NudgingComponent>().InstancePerLifetimeScope();

            // IJackpotDataProvider resolves to the Slot291 provider registered above, so this
            // component receives the five-tier list.
            builder.Register(c => new Slot221JackpotComponent(c.Resolve<IJackpotDataProvider>(), 
                c.ResolveKeyed<ISlot221CashIconAnimationController>(Slot221CashIconAnimationType.Jackpot),
                c.Resolve<ISlot221JackpotConfig>(),
                c.Resolve<IJackpotPanel<Slot221JackpotPanelItem>>()))
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot221JackpotTooltipComponent>().InstancePerLifetimeScope();
            builder.RegisterType<JackpotPanel<Slot221JackpotPanelItem>>().As<IJackpotPanel<Slot221JackpotPanelItem>>().InstancePerLifetimeScope();

            builder.RegisterType<ConditionalRandomSlotSoundComponent>().As<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot221PopupEventSenderComponent>().As<PopupEventSenderComponent>().InstancePerLifetimeScope();
            
            // These keys must match the ResolveKeyed calls above, because Autofac fails to resolve
            // a key that has no registration.
            builder.RegisterType<Slot221RegularCashIconAnimationController>().Keyed<ISlot221CashIconAnimationController>(Slot221CashIconAnimationType.Regular).InstancePerLifetimeScope();
            builder.RegisterType<Slot221FreeSpinCashIconAnimationController>().Keyed<ISlot221CashIconAnimationController>(Slot221CashIconAnimationType.FreeSpin).InstancePerLifetimeScope();
            
            // One registration under two keys, so the jackpot component and the start-bonus
            // component share one controller instance per scope.
            builder.RegisterType<Slot221JackpotIconCashAnimationController>()
                    .Keyed<ISlot221CashIconAnimationController>(Slot221CashIconAnimationType.Jackpot)
                    .Keyed<ISlot221CashIconAnimationController>(Slot221CashIconAnimationType.Bonus)
                    .InstancePerLifetimeScope();
        }
    }
}
