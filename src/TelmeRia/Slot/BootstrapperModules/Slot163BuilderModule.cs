/*
 * Registers the Slot163 multi-engine game's components in Autofac on top of
 * MultiEngineComponentsBuilderModule. A Slot163Config loaded once per lifetime scope by sub-game
 * id is the hub: several lambda registrations resolve it to pull icon ids and progressive ids into
 * their constructors. As a result, the landing animators, landed icons, draw order, chest and
 * jackpot components all read the same config instance. A shared request helper is likewise handed
 * to the progressive chest and start bonus components. The remaining registrations map Slot163
 * subtypes onto shared base types so the rest of the game receives them.
 */
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Common.Denomination;
using TelmeRia.Slot.Slot.Slot163;
using TelmeRia.Slot.Slot.Slot163.RandomWild;
using TelmeRia.Slot.Slot.Slot142.LandingAnimators;
using TelmeRia.Slot.Slot.Slot142.RandomWild;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using TelmeRia.Slot.Slot.Slot163.ProgressiveChest;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot163.StateMachine;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.StateMachine;
using TelmeRia.Slot.Slot.Slot153.FreeSpins;
using TelmeRia.Slot.Slot.Slot163.Animations;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot163;
using TelmeRia.Slot.SlotMarket;
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot163.MonsterBook;
using TelmeRia.PririTix;
using Slots.Common.Utils;
using TypeExtensions = Slots.Common.Utils.TypeExtensions;


namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot163BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Identifies which custom config the config manager loads below.
        /// </summary>
        private const int SubGameId = 163;

        protected override void Load(ContainerBuilder builder)
        {
            // Runs first so Autofac's last-registration-wins rule lets the mappings below replace
            // the base module's for the same service types.
            base.Load(builder);
            builder.Register(c => PostConstructionFactory.Create(() => new Slot163SlotParams(c.Resolve<Slot163Config>())))
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();

            // Per lifetime scope, so the config is loaded once per scope and every
            // Resolve<Slot163Config>() in the lambdas below, as well as any IJackpotConfig
            // request, returns that same object.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot163Config>(SubGameId))
                .AsSelf().As<IJackpotConfig>().InstancePerLifetimeScope();
            // The request helper is resolved when this lambda runs, not when it is registered, so
            // it does not matter that its registration appears further down.
            builder.Register(c => new Slot163ProgressiveChestComponent(c.Resolve<Slot163Config>().Progressive.ChestProgressiveIds,
                    c.Resolve<Slot163RequestHelperComponent>(), c.Resolve<IDenominationHelper>()))
                .InstancePerLifetimeScope();

            // This and the next registration both expose ILandingAnimator; resolving
            // IEnumerable<ILandingAnimator> yields both, while a single ILandingAnimator request
            // gets the later one.
            builder.Register(c => new BaseLandingAnimationComponent<Slot142ScatterLandingAnimator>(TypeExtensions.GetArray(0), false, c.Resolve<Slot163Config>().Icons.ScatterIconId, c.Resolve<Slot163Config>().Icons.FreeSpinsScatterIconId))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            builder.Register(c => new Slot163WildLandingAnimationComponent(0, true, c.Resolve<Slot163Config>().Icons.ProgressiveIconId))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            // The three icon ids are read from the config and passed as a new list together with
            // the two animation names.
            builder.Register(c => new LandedIconComponent(new List<int>
                        {c.Resolve<Slot163Config>().Icons.ScatterIconId, c.Resolve<Slot163Config>().Icons.FreeSpinsScatterIconId, c.Resolve<Slot163Config>().Icons.ProgressiveIconId},
                    "anim", "anticipation"))
                .InstancePerLifetimeScope();

            builder.Register(c => new Slot163JackpotComponent(c.Resolve<Slot163Config>().Progressive.JackpotProgressiveIds,
                    c.Resolve<Slot163Config>()))
                .InstancePerLifetimeScope();

            builder.Register(c => new MultiEngineIconsDrawOrderComponent(new List<int>
                { c.Resolve<Slot163Config>().Icons.ScatterIconId })).InstancePerLifetimeScope();
            builder.Register(c => new AlternativeAutoSpinsSoundComponent("free_spins_fs", "reels_spin"))
                .InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot163CoffinComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot163MonsterBookComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot163JackpotTooltipComponent>().InstancePerLifetimeScope();
            builder.RegisterType<AdditionalFreeSpinsBgComponent>().InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot163IconReplaceRule>().As<IIconReplaceRule>().InstancePerLifetimeScope();
            builder.RegisterType<Slot163DenominationHelper>().As<IDenominationHelper>().InstancePerLifetimeScope();
            // AsSelf is needed because the chest and start bonus lambdas resolve the concrete
            // type, while ISlotMarketRequestHelper consumers share the same instance.
            builder.RegisterType<Slot163RequestHelperComponent>().AsSelf().As<ISlotMarketRequestHelper>()
                .InstancePerLifetimeScope();

            // The game-specific state machine is supplied as a generic argument closed over
            // SpinResponse and exposed as BaseGameLogicComponent.
            builder.RegisterType<CustomMultiEngineGameStateMachineComponent<Slot163GameStateMachine<SpinResponse>>>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FooterWithTotalWinComponent>().As<Footer.FooterComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot163FreeSpinsAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot163ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot163BonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot163RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot153PopupEventSenderComponent>().As<PopupEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<IconModelComponentWithoutRecreation>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();

            builder.Register(c => new Slot163StartBonusComponent(c.Resolve<Slot163RequestHelperComponent>(), true)).As<Components.StartBonusComponent>()
                .InstancePerLifetimeScope();

            builder.Register(c => new MultiEngineReelEngineComponent(true))
                .As<Shared.Slot.EnvironmentComponents.ReelEngineComponentBase>().InstancePerLifetimeScope();
        }
    }
}
