/*
 * Wires the dependency graph for another slot game, built on a generic game state machine driven
 * by SpinResponse, with an adapter exposed as the base game logic. Two counters of the same class
 * are registered under enum keys and differ only in the config id they read. The free-spin counter
 * component, the in-game processor factory and the free-spin wild placement controller resolve
 * these counters by key, so within a scope they share the same two objects. Random wild placement
 * is likewise keyed by spin type, and the config is loaded through a virtual machine id and reused
 * for landing icons and draw order.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Shared.Slot.Counters;
using TelmeRia.Shared.Slot.ReelEngineTools;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.InGameBonus;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot221.Jackpot;
using TelmeRia.Slot.Slot.Slot236;
using TelmeRia.Slot.Slot.Slot236.Animations;
using TelmeRia.Slot.Slot.Slot236.Bonus;
using TelmeRia.Slot.Slot.Slot236.Counters;
using TelmeRia.Slot.Slot.Slot236.RandomWild;
using Monosyne;
using Slots.Common;
using Slots.Common.Slot;
using Slots.Common.StagesBase;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Slot.Slot144;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot236BuilderModule : DynamicGameStateMachineBuilderModule
    {
        /// <summary>
        /// Virtual so a derived module can load a different config. It is read inside the config
        /// lambda at resolve time, so an override takes effect there.
        /// </summary>
        protected virtual int MachineId => 236;

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // The generic component is registered as its own type, and the adapter is what callers
            // of BaseGameLogicComponent receive.
            builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();
            builder.RegisterType<GenericGameStateMachineComponent<SpinResponse>>().InstancePerLifetimeScope();
            builder.RegisterType<NewGameStateMachineAdapterComponent>().As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();

            //Common
            builder.RegisterType<StartSlotPopupComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot221JackpotTooltipComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot236PopupEventSenderComponent>()
                .As<PopupEventSenderComponent>()
                .InstancePerLifetimeScope();

            //Footer
            builder.RegisterType<FooterWithGameStateMachine<Slot144Footer>>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot236FooterEventSenderComponent>()
                .As<FooterEventSenderComponent>()
                .InstancePerLifetimeScope();

            // Each keyed lookup needs a matching keyed registration below, or the resolve fails.
            // The free-spin counter is passed first and the wilds counter second.
            builder.Register(c => new Slot236CustomFreeSpinCounterComponent(
                    c.ResolveKeyed<ICounter>(Slot236CounterType.FreeSpins),
                    c.ResolveKeyed<ICounter>(Slot236CounterType.Wilds))
                ).InstancePerLifetimeScope();

            // Counters
            builder.Register(c =>
                    new Slot236Counter(c.Resolve<ISlotSceneProvider>(), c.Resolve<ISlot236Config>().FreeSpinsCounterId))
                .Keyed<ICounter>(Slot236CounterType.FreeSpins)
                .InstancePerLifetimeScope();

            // Uses the same class and scene provider as the free-spin counter. Only the config id
            // differs, and the enum key keeps the two apart.
            builder.Register(c =>
                    new Slot236Counter(c.Resolve<ISlotSceneProvider>(), c.Resolve<ISlot236Config>().WildsCounterId))
                .Keyed<ICounter>(Slot236CounterType.Wilds)
                .InstancePerLifetimeScope();

            // In-game Bonus Random Wilds
            builder.RegisterType<Slot236SumoWildPlacementController>().Keyed<ISlot236RandomWildPlacementController>(SpinType.Regular).InstancePerLifetimeScope();
            // Built by a lambda so the Wilds counter can be picked by key. It is stored under the
            // FreeSpin key beside the Regular controller, so every caller must name the spin type
            // it wants.
            builder.Register(c => new Slot236FreeSpinWildPlacementController(c.ResolveKeyed<ICounter>(Slot236CounterType.Wilds),
                    c.Resolve<IResponseProvider<SpinResponse>>(),
                    c.Resolve<ISlotSceneProvider>(),
                    c.Resolve<IFramePulse>(),
                    c.Resolve<SlotUiControlFactory>(),
                    c.Resolve<IReelEngine>()))
                .Keyed<ISlot236RandomWildPlacementController>(SpinType.FreeSpin)
                .InstancePerLifetimeScope();

            // In-game Bonus
            builder.RegisterType<Slot236StartBonusComponent>().As<StartBonusComponent>().InstancePerLifetimeScope();
            // Exposed both as the generic factory interface and as itself, with one scoped
            // instance serving both. It receives the same keyed counters as the free-spin counter
            // component.
            builder.Register(c => new Slot236InGameProcessorFactory(c.Resolve<SlotUiControlFactory>(), 
                c.Resolve<IGameService>(),
                c.Resolve<IEventAggregator>(),
                c.ResolveKeyed<ICounter>(Slot236CounterType.FreeSpins),
                c.ResolveKeyed<ICounter>(Slot236CounterType.Wilds),
                c.Resolve<ISlotSceneProvider>()))
                .As<IInGameProcessorFactory<object, object>>()
                .AsSelf()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot236BonusController>()
                .As<InGameBonusControllerBase<object>>()
                .InstancePerLifetimeScope();

            // Landing animations
            builder.Register(c => new BaseSingleLandingAnimationComponent<Slot236LandingAnimator>(false, c.Resolve<ISlot236Config>().SumoIconIds.ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            // This is a second ILandingAnimator registration, and Autofac keeps both. A collection
            // resolve yields the config-driven animator first and this one second, while a single
            // resolve returns this later one.
            builder.Register(c => new ParametricSingleLandingAnimationComponent<ParametricLandingAnimator>(false, 3, new []{0, 1, 1, 1 ,0 }, new []{1}))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();

            builder.RegisterType<ReelEngineOverlappingIconsController>()
                .InstancePerLifetimeScope();
            // TypedParameter matches constructor parameters by type, so the string and int
            // arguments get these fixed values instead of being resolved from the container.
            builder.RegisterType<ReelsAreaIconMovementController>()
                .As<IIconMovementController>()
                .WithParameter(new TypedParameter(typeof(string), "icons_holder"))
                .WithParameter(new TypedParameter(typeof(int), 0))
                .InstancePerLifetimeScope();

            // Gets the Regular-keyed placement controller and the scoped overlapping icons
            // controller registered above.
            builder.Register(c => new Slot236RandomWildComponent(c.Resolve<ReelEngineOverlappingIconsController>(),
                    c.ResolveKeyed<ISlot236RandomWildPlacementController>(SpinType.Regular),
                    c.Resolve<IGameStateMachine>(),
                    c.Resolve<ISpinStopFooter>(),
                    c.Resolve<IEventAggregator>(),
                    c.Resolve<IStageHolder>(),
                    c.Resolve<IReelEngine>(),
                    c.Resolve<IResponseProvider<SpinResponse>>()))
                .InstancePerLifetimeScope();

            // Loaded once per scope with MachineId, then exposed under both config interfaces.
            // Landing icon reads and game-specific reads therefore see the same object.
            builder.Register(c => {
                return c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot236SlotConfig>(MachineId);
            })
            .As<ISlot236Config>()
            .As<ILandingIconsConfig>()
            .InstancePerLifetimeScope();

            // Flattens every landing icon list into one id list with duplicates removed, keeping
            // first-seen order. For example, values [3, 5] and [5, 7] give [3, 5, 7].
            builder.Register(
                    c => new LandedIconComponent(c.Resolve<ILandingIconsConfig>().LandingIcons.SelectMany(kvp => kvp.Value).Distinct().ToList(), "anim",
                        new[] { "anticipation" }))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot236SlotParams>()
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();

            // The list holds the random wild icon id and then the first bonus icon's index. First
            // throws if BonusIcons is empty, so the graphics params must define at least one bonus
            // icon.
            builder.Register(c => new DefaultIconsDrawOrderComponent(new List<int>
                {
                    c.Resolve<ISlot236Config>().RandomWildIconId,
                    c.Resolve<IGraphicsSlotParams>().BonusIcons.First().IconIndex,
                }))
                .InstancePerLifetimeScope();

            builder.RegisterType<SlotCenteringComponentLayout>()
                .As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<SymbolIconModelComponent>()
                .As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot236RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot236BonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();
            // Takes the FreeSpin-keyed placement controller, the counterpart of the Regular one
            // given to the random wild component.
            builder.Register(c => new Slot236FreeSpinAnimationComponent(c.ResolveKeyed<ISlot236RandomWildPlacementController>(SpinType.FreeSpin), c.Resolve<ISpinStopFooter>(), c.Resolve<IStageHolder>()))
                .As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
        }
    }
}
