/*
 * Autofac module that registers the slot environment decorator components and the spin requestor.
 * Each decorator is registered by type through RegisterDecorator, so the container builds it by
 * constructor injection. It keeps one instance per lifetime scope and hands out that same instance
 * for every service the decorator is exposed under. The spin requestor is assembled by hand from
 * provider services resolved in the same scope, together with that scope's GameInfo.
 */
using Autofac;
using Autofac.Builder;
using Slots.Common.StagesBase;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Slot.ReplaceWithCommonClasses;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.Components;

namespace TelmeRia.Shared.BootstrapperModules
{
    /// <summary>
    /// The environment decorators: each gives one part of the machine environment, also under the
    /// providers it implements so components can ask for those (the reel sound models also under their
    /// ReelSoundModelType names), and the spin requestor through them for the machine of the scope's
    /// GameInfo, which a machine with its own requestor registers over.
    /// </summary>
    public class SlotEnvironmentModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            RegisterDecorator<ReelEngineDecoratorComponent>(builder);
            RegisterDecorator<RhombusReelEngineDecoratorComponent>(builder);
            RegisterDecorator<GameStateMachineDecoratorComponent>(builder);
            RegisterDecorator<SpinStopFooterDecoratorComponent>(builder);
            RegisterDecorator<SlotSceneProviderDecoratorComponent>(builder);
            RegisterDecorator<BetManagerProviderDecoratorComponent>(builder);
            RegisterDecorator<IconModelDecoratorComponent>(builder);
            RegisterDecorator<IconEnumeratorDecoratorComponent>(builder);
            RegisterDecorator<SpinRequestDecoratorComponent>(builder);
            RegisterDecorator<MultiReelEngineDecoratorComponent>(builder);
            // Keyed adds a keyed exposure on top of the unkeyed services from
            // AsImplementedInterfaces, and both resolve to the same per-scope instance. A consumer
            // picks the regular or the free-spin sound model by resolving IReelSoundModel with the
            // ReelSoundModelType key.
            RegisterDecorator<ReelSoundModelDecoratorComponent>(builder).Keyed<IReelSoundModel>(ReelSoundModelType.Regular);
            RegisterDecorator<FreeSpinReelSoundModelDecoratorComponent>(builder).Keyed<IReelSoundModel>(ReelSoundModelType.FreeSpin);
            RegisterDecorator<SlotStateProviderDecoratorComponent>(builder);
            RegisterDecorator<GameConfigDecoratorComponent>(builder);
            RegisterDecorator<LineModelDecoratorComponent>(builder);
            RegisterDecorator<MultiEngineLinesRendererDecoratorComponent>(builder);
            RegisterDecorator<MultiEngineIconRenderObjectDecoratorComponent>(builder);
            RegisterDecorator<MultiEngineIconModelDecoratorComponent>(builder);
            RegisterDecorator<MultiEngineReelsConfigsDecoratorComponent>(builder);
            RegisterDecorator<LineRendererDecoratorComponent>(builder);
            RegisterDecorator<MultiGameConfigDecoratorComponent>(builder);
            RegisterDecorator<MultiEngineIconEnumeratorsDecoratorComponent>(builder);
            RegisterDecorator<MultiEngineReelMappingDecoratorComponent>(builder);
            RegisterDecorator<MultiEngineResponseHolderDecoratorComponent>(builder);
            RegisterDecorator<MultiEngineSlotParamsDecoratorComponent>(builder);
            RegisterDecorator<StartGameResponseProviderDecoratorComponent>(builder);
            RegisterDecorator<SpinFacadeDecoratorComponent>(builder);
            RegisterDecorator<CheatAreaDecoratorComponent>(builder);

            // Built with a lambda because the constructor also takes gameSubTypeId, which is read
            // from the GameInfo resolved in the current scope. If GameInfo or any of the five
            // providers is not registered, resolving the requestor throws. One requestor is kept
            // per lifetime scope.
            builder.Register(c => new SpinRequestor(c.Resolve<ISpinFacadeProvider>(), c.Resolve<IBetManagerProvider>(),
                    c.Resolve<IMultiplierDataProvider>(), c.Resolve<ICheatAreaProvider>(), c.Resolve<IStageHolder>(), c.Resolve<GameInfo>().gameSubTypeId))
                .As<ISpinRequestor<SpinResponse>>()
                .InstancePerLifetimeScope();
        }

        private static IRegistrationBuilder<TDecorator, ConcreteReflectionActivatorData, SingleRegistrationStyle> RegisterDecorator<TDecorator>(
            ContainerBuilder builder) where TDecorator : ISlotComponent
        {
            // Returns the registration builder so a caller can extend it, as the keyed reel sound
            // models do. With InstancePerLifetimeScope, resolutions within one scope share a
            // decorator, while a child scope gets its own.
            return builder.RegisterType<TDecorator>().AsSelf().AsImplementedInterfaces().InstancePerLifetimeScope();
        }
    }
}
