/*
 * Autofac module that registers the components for machine 242 on top of the shared multi-engine
 * registrations. It loads the base module first, then registers a Slot242Config once per lifetime
 * scope, read through ISlotConfigManager for MachineId. Many of the factory registrations below
 * resolve that config to get icon ids, engine indexes, probabilities and delays. Most other
 * registrations map concrete components onto base types or interfaces, one instance per lifetime
 * scope. Under Autofac's default, when a service is registered more than once, a single resolve
 * returns the last registration and an IEnumerable resolve returns all of them.
 */
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot137.Footer;
using TelmeRia.Slot.Slot.Slot137.Respins;
using TelmeRia.Slot.Slot.Slot142.RandomWild;
using TelmeRia.Slot.Slot.Slot155;
using TelmeRia.Slot.Slot.Slot237;
using TelmeRia.Slot.Slot.Slot237.Jackpot;
using TelmeRia.Slot.Slot.Slot237.KeyIndicator;
using TelmeRia.Slot.Slot.Slot237.Progress.Replace;
using TelmeRia.Slot.Slot.Slot237.ProgressiveChests;
using TelmeRia.Slot.Slot.Slot242;
using TelmeRia.Slot.Slot.Slot242.Animations;
using TelmeRia.Slot.Slot.Slot242.CashIcons;
using TelmeRia.Slot.Slot.Slot242.Footer;
using TelmeRia.Slot.Slot.Slot242.IconEnumerator;
using TelmeRia.Slot.Slot.Slot242.Jackpot;
using TelmeRia.Slot.Slot.Slot242.PigProcessors;
using TelmeRia.Slot.Slot.Slot242.Popups;
using TelmeRia.Slot.Slot.Slot242.ProgressiveChests;
using TelmeRia.Slot.Slot.Slot242.Sticky;
using TelmeRia.Slot.Slot.Slot242.SlotSwitcher;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot237;
using TelmeRia.Slot.SlotCommon.Slot242;
using Slots.Common.Utils;
using System.Linq;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot242BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Config key passed to LoadCustomConfig; a subclass that overrides it makes this module
        /// load that machine's Slot242Config.
        /// </summary>
        protected virtual int MachineId => 242;

        protected override void Load(ContainerBuilder builder)
        {
            // Runs first so that the registrations below come after the base ones and take
            // precedence when one instance of a shared service is resolved.
            base.Load(builder);

            builder.RegisterModule<ExtraWinPopupModule>();

            // Builds the graphics parameters from the scoped Slot242Config, so the config
            // registration must resolve within the same scope.
            builder.Register(c => PostConstructionFactory.Create(() => new Slot242SlotParams(c.Resolve<Slot242Config>())))
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();

            // One config per lifetime scope: every c.Resolve<Slot242Config>() below gets this same
            // loaded instance within that scope.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot242Config>(MachineId))
                .InstancePerLifetimeScope();

            builder.Register(c => new MultiEngineReelEngineComponent(true))
               .As<ReelEngineComponentBase>()
               .InstancePerLifetimeScope();

            // FooterComponent is registered again further down; a single resolve of
            // FooterComponent returns that later registration.
            builder.RegisterType<FooterWithGameStateMachine<FooterWithTotalWinWithoutLines>>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<IconModelComponentWithoutRecreation>()
                .InstancePerLifetimeScope();

            builder.RegisterType<MultiEngineDefaultReelEngineComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<SlotCenteringComponentLayout>()
                .As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<RespinMultiEngineGameStateMachineComponent>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();


            builder.RegisterType<MultiEngineSingleHolderLineRendererComponent>()
                .As<LineRendererComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<RespinsAutoSpinAnimationComponent>()
                .As<SpinGameLogicComponentListener>()
                .InstancePerLifetimeScope();

            builder.RegisterType<RespinExperienceComponent>()
                .As<ExperienceComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<CompositeLandingAnimatorComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot242TotalWinAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot242RegularSpinAnimationComponent>()
                .As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot242ScatterAnimationComponent>()
                .As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot242FreeSpinsAnimationComponent>()
                .As<FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot242BonusAnimationComponent>()
                .As<BonusAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot155IconModelComponent>()
                .As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot137SoundComponent>()
               .InstancePerLifetimeScope();

            builder.RegisterType<Slot137FooterComponent<Slot242Footer>>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot242FooterEventSenderCopmonent>()
                .As<FooterEventSenderComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot242IconEnumeratorComponent>()
                .As<IconEnumeratorComponent>()
                .InstancePerLifetimeScope();

            // AsSelf plus As<ISlot242StickyProcessor> on one scoped registration serve the same
            // instance under both services within a scope.
            builder.RegisterType<Slot242StickyIconComponent>()
                .AsSelf()
                .As<ISlot242StickyProcessor>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot242IconsValueProvider>()
                .As<ICashIconsController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot242PigProcessorController>()
                .InstancePerLifetimeScope();

            // The same scoped instance answers for both the concrete switcher type and
            // IActionSlotSwitcher.
            builder.RegisterType<Slot242SlotSwitcherComponent>()
                .AsSelf()
                .As<IActionSlotSwitcher>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot242ProgressiveChestComponent>()
               .As<Slot237ProgressiveChestComponent>()
               .InstancePerLifetimeScope();

            builder.RegisterType<Slot242PopupController>()
                .As<ISlot242PopupController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237KeyProgressionIndicatorComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237IconReplaceRule>()
                .As<IIconReplaceRule>()
                .InstancePerLifetimeScope();

            builder.RegisterType<WelcomeSoundComponent>()
               .InstancePerLifetimeScope();

            builder.RegisterType<Slot242JackpotTooltipComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<RandomSlotSoundsComponent>()
                .InstancePerLifetimeScope();

            // No lifetime is set, so each resolve gets a new ActionLauncher, and ExternallyOwned
            // keeps Autofac from disposing it.
            builder.RegisterType<ActionLauncher>()
                .ExternallyOwned();

            builder.RegisterType<Slot242SuperJackpotComponent>()
                .InstancePerLifetimeScope();

            builder.Register(c => new Slot237StartBonusComponent(true))
               .As<StartBonusComponent>()
               .InstancePerLifetimeScope();

            // The regular engine index is wrapped in a one-element array, so the cash component
            // only receives that one engine.
            builder.Register(c => new Slot137IconsCashComponent(c.Resolve<ICashIconsController>(),
                c.Resolve<Slot242Config>().Regular.BankPigIcons.ToArray(),
                new[] { c.Resolve<Slot242Config>().Regular.RegularEngineIndex }))
                .InstancePerLifetimeScope();

            // Passes the progressive jackpot ids together with the whole config object.
            builder.Register(c => new Slot237JackpotComponent(c.Resolve<Slot242Config>().Regular
                .JackpotProgressiveIds, c.Resolve<Slot242Config>()))
                .InstancePerLifetimeScope();

            builder.Register(c => new Slot242GoodFortuneComponent(c.Resolve<Slot242Config>().Regular.GoodFortuneProbability,
                c.Resolve<Slot242Config>().Regular.GoodFortuneMinimalWinMultiplier))
                   .InstancePerLifetimeScope();

            // Exposes sub-objects of the loaded config as the Slot237 config interfaces, so
            // Slot237 components read machine 242 values.
            builder.Register(c => c.Resolve<Slot242Config>().KeyIndicator)
                .As<ISlot237KeyIndicatorConfig>()
                .InstancePerLifetimeScope();

            builder.Register(c => c.Resolve<Slot242Config>().Chest)
                .As<ISlot237ChestConfig>()
                .InstancePerLifetimeScope();

            // Resolving the pig controller here means AllPigs comes from the scope's own
            // Slot242PigProcessorController, and the respin empty icon id comes from the config;
            // the second modifier is a NullResponseModifier.
            builder.Register(c => new Game137NetApiProviderFactory(new Slot137ResponseReelsModifier(
                    c.Resolve<Slot242PigProcessorController>().AllPigs,
                    c.Resolve<Slot242Config>().Respins.EmptyIconId), new NullResponseModifier()))
                .As<IProviderFactory>()
                .InstancePerLifetimeScope();

            // Registered as both its concrete type and ISlot137RespinCounterPanel, so both resolve
            // to one instance per scope.
            builder.Register(c => new Slot137RespinCounterPanelComponent(new Slot137RespinCounterNameConvention(),
                c.Resolve<Slot242Config>().Respins.RespinCounterUpdateDelay))
                .As<Slot137RespinCounterPanelComponent>()
                .As<ISlot137RespinCounterPanel>()
                .InstancePerLifetimeScope();

            builder.Register(c =>
                {
                    // ToList makes a new list, so the AddRange below does not change the config's
                    // own collection.
                    var indexes = c.Resolve<Slot242Config>().Respins.PlusSpinIconId.ToList();

                    // Plus-spin ids come first and bank pig ids follow, e.g. PlusSpinIconId {20}
                    // and BankPigIcons {30, 31} give {20, 30, 31}.
                    indexes.AddRange(c.Resolve<Slot242Config>().Regular.BankPigIcons);

                    // The component gets the combined id list together with the two animation
                    // names.
                    return new LandedIconComponent(indexes, "anim", "anticipation");
                })
                .InstancePerLifetimeScope();

            // Landing animator for the bank pig icons; it is the first of two ILandingAnimator
            // registrations.
            builder.Register(c => new ParametricSingleLandingAnimationComponent<ParametricLandingAnimator>(false,
                    1, new[] { 1, 1, 1, 1, 1 }, c.Resolve<Slot242Config>().Regular.BankPigIcons.ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            // Second ILandingAnimator, limited to the respin engine indexes and the plus-spin
            // icons; a single resolve of ILandingAnimator returns this one, while
            // IEnumerable<ILandingAnimator> yields both.
            builder.Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(c.Resolve<Slot242Config>().Respins
                    .RespinEngineIndexes, false, 1, new[] { 1, 1, 1, 1, 1 }, c.Resolve<Slot242Config>().Respins.PlusSpinIconId.ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
        }
    }
}
