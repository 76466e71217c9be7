using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using ContentSystem;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.DeviceInfo;
using Slots.Common.Machines;
using Slots.Common.Screen;
using Slots.Common.Slot;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.PririTix.Components;
using TelmeRia.Shared;
using TelmeRia.Shared.ServiceFacade;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MoveToMonosyneOrHelpers;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.ReplaceWithCommonClasses;
using ZALVETIA.Common.UserInterface.Slot;

#pragma warning disable CS0618 // LoadContext and MachineEnvironment are obsolete in the parts, and still what the components run on.

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// Makes a machine. In a scope of its own it resolves the machine's builder (Slot{id}Builder, as
    /// SlotBuildersModule registers it), which builds the components through the slot bootstrapper; it makes the
    /// game (the machine's own registered game type, else a MultiEngineSlotGame when the builder's slot params are
    /// multi-engine ones) and its reels game (the machine's own registered one, else a BaseReelsGame where the machine
    /// plays on the game logic component, BaseGameLogicComponent itself, and a NewReelsGame where on a game state machine) on the machine's
    /// config, loads the slot and sounds scenes from the machine's package into the game, and hands the environment
    /// to the game and to every component, and the components to the game. Responses are converted by the machine's
    /// provider factory and the builder's provider registrar's providers. Whoever resolves the factory owns the
    /// machine it made: LoadAsync loads it, with the bet manager the builder makes from the start response, and
    /// disposing the factory cancels it, unloads it and ends it.
    /// </summary>
    public class ReelsGameFactory : IDisposable
    {
        private const string BuilderNamePattern = "Slot{0}Builder";
        private const string MachineNamespacePattern = "Slot{0}";

        private readonly ILifetimeScope _scope;
        private ILifetimeScope _slotScope;
        private ICommonComponentsBuilder _builder;
        private PackageResourceFactory _resourceFactory;
        private CancellationTokenSource _cancellationTokenSource;
        private FramePulseDispatcher _dispatcher;
        private GraphicsSlotGame _slotGame;
        private LoadContext _context;

        public ReelsGameFactory(ILifetimeScope scope)
        {
            _scope = scope;
        }

        public GraphicsSlotGame Create(GameInfo gameInfo, bool isAutoSpinEnabled, SlotFeatures pluginFeatures)
        {
            var subGameId = gameInfo.gameSubTypeId;
            // The machines' modules read their custom configs for the current slot id.
            _scope.Resolve<CurrentSlotIdStorage>().CurrentSlotId = subGameId;
            _slotScope = _scope.BeginLifetimeScope(b => b.RegisterInstance(gameInfo));
            _builder = (ICommonComponentsBuilder)_slotScope.Resolve(GetBuilderType(subGameId));

            _builder.BuildCustomGameConfig(subGameId);
            var slotParams = _builder.GetSlotParameters();
            var providerFactory = BuildProviderFactory(slotParams);
            var responseConverter = new ResponseConverter(providerFactory);
            _builder.BuildComponents();
            var components = _builder.GetComponents();

            var game = _slotScope.Resolve<Game>();
            var multiEngineParams = slotParams as MultiEngineSlotParams;
            var gameParams = new GraphicsSlotGameParams(game, gameInfo, _slotScope.Resolve<IGameSession>(),
                _slotScope.Resolve<ISlotRequestFacade>(), _slotScope.Resolve<IGameService>(), responseConverter, isAutoSpinEnabled);
            var slotGameType = GetMachineType<GraphicsSlotGame>(subGameId)
                ?? (multiEngineParams == null ? typeof(GraphicsSlotGame) : typeof(MultiEngineSlotGame));
            var slotGame = (GraphicsSlotGame)_slotScope.Resolve(slotGameType, TypedParameter.From(gameParams));

            // A multi-engine machine's reels game plays on its first engine's config.
            var gameConfigs = multiEngineParams == null
                ? new IGameConfig[] { _slotScope.Resolve<ISlotConfigManager>().GetConfig(game, subGameId) }
                : _slotScope.Resolve<IMultiEngineConfigManager>().GetMultiConfigs(game, subGameId).ToArray<IGameConfig>();
            var reelsGameType = GetMachineType<BaseReelsGame>(subGameId);
            var reelsGame = reelsGameType != null
                ? (BaseReelsGame)_slotScope.Resolve(reelsGameType, TypedParameter.From(gameConfigs[0]))
                : components.Any(c => c.GetType() == typeof(BaseGameLogicComponent))
                    ? new BaseReelsGame(gameConfigs[0])
                    : new NewReelsGame(gameConfigs[0]);
            var eventAggregator = _slotScope.Resolve<IEventAggregator>();
            var contentProvider = _slotScope.Resolve<IContentProvider>();
            var requestProviderFactory = new MachineRequestProviderFactory(gameParams.GameService);
            requestProviderFactory.SetRequestFacade(gameParams.RequestFacade);
            var serviceFacade = new MachineServiceFacade(eventAggregator, requestProviderFactory, providerFactory);
            // The scatter pick goes to the server as the machine's scatter (bonus) request.
            var context = _context = CreateLoadContext(gameParams, slotGame, reelsGame, slotParams, pluginFeatures,
                selection => serviceFacade.GetScatterAsync<Slots.Common.API.Model.Machine.ScatterMiniGameMessage, ScatterResponse>(
                    ScatterRequestParams.FromSelection(selection, subGameId), _cancellationTokenSource.Token));

            _dispatcher = new FramePulseDispatcher(game.FramePulse);
            var uiFactory = _slotScope.Resolve<IUiControlFactory>();
            var slotUiFactory = _slotScope.Resolve<SlotUiControlFactory>();
            var environment = multiEngineParams == null
                ? new MachineEnvironment(context, responseConverter, _dispatcher, uiFactory, slotGame.GetSpinFacade(), serviceFacade,
                    slotUiFactory, contentProvider)
                : new MultiEngineMachineEnvironment(context, responseConverter, _dispatcher, new ReadOnlyCollection<IGameConfig>(gameConfigs),
                    uiFactory, slotGame.GetSpinFacade(), serviceFacade, slotUiFactory, contentProvider);
            reelsGame.GameEnvironment = environment;

            foreach (var component in components)
                component.SetGameEnvironment(environment);
            slotGame.SetGameEnvironment(environment);
            slotGame.SetComponents(components);
            return _slotGame = slotGame;
        }

        /// <summary>
        /// Loads the machine made last through its components' lifecycle.
        /// </summary>
        public Task<StartGameResponse> LoadAsync()
        {
            return _slotGame.LoadAsync(_context, _builder.BuildFeatureManager);
        }

        /// <summary>
        /// The loading screen of the machine made last, which its builder makes from the machine's package.
        /// </summary>
        public ISlotPreloaderControl CreatePreloader()
        {
            return _builder.BuildPreloader(_slotScope.Resolve<Game>(), _resourceFactory);
        }

        /// <summary>
        /// The registrar's providers stand beside the machine's own; a machine that uses the global provider factory
        /// takes them first.
        /// </summary>
        private IProviderFactory BuildProviderFactory(IGraphicsSlotParams slotParams)
        {
            var machineProviders = _builder.BuildResponseProviderFactory();
            var globalProviders = new ProviderFactory();
            _builder.BuildProviderRegistrar().RegisterProviders(globalProviders);
            return slotParams.UseGlobalProviderFactory
                ? new CompositeProviderFactory(globalProviders, machineProviders)
                : new CompositeProviderFactory(machineProviders, globalProviders);
        }

        /// <summary>
        /// The game is the context's game scene; the slot and sounds scenes come from the machine's package, under it.
        /// </summary>
        private LoadContext CreateLoadContext(GraphicsSlotGameParams gameParams, GraphicsSlotGame slotGame, BaseReelsGame reelsGame,
            IGraphicsSlotParams slotParams, SlotFeatures pluginFeatures, LoadContext.ScatterGameRequestAsync doScatterRequestAsync)
        {
            var game = gameParams.Game;
            _resourceFactory = new PackageResourceFactory(game, slotParams.ResourceConvention, gameParams.GameInfo.gameSubTypeId);
            var scene = (ContainerNode)_resourceFactory.Load(slotParams.ResourceConvention.ReelsSceneName, slotGame);
            var soundsScene = (ContainerNode)_resourceFactory.Load(slotParams.ResourceConvention.SoundSceneName, slotGame);
            _cancellationTokenSource = new CancellationTokenSource();
            return new LoadContext(slotGame, gameParams.GameSession, reelsGame, slotParams, slotGame.ResponseWrapper, game,
                _resourceFactory, scene, new TickableObject(game), doScatterRequestAsync, gameParams.RequestFacade, gameParams.GameService,
                gameParams.GameInfo, pluginFeatures, soundsScene, new SlotStateProvider(), _slotScope.Resolve<IKeyValueStorage>(),
                _cancellationTokenSource, _slotScope.Resolve<IEventAggregator>(), _slotScope.Resolve<IContentProvider>());
        }

        /// <summary>
        /// The builder SlotBuildersModule registers for the machine.
        /// </summary>
        private Type GetBuilderType(int subGameId)
        {
            var name = string.Format(BuilderNamePattern, subGameId);
            return _scope.ComponentRegistry.Registrations
                .Select(r => r.Activator.LimitType)
                .First(t => t.Name == name && typeof(ICommonComponentsBuilder).IsAssignableFrom(t));
        }

        /// <summary>
        /// The machine's own game or reels game type, where one is registered (SlotsBaseModule's Slot111SlotGame,
        /// Slot159GraphicsSlotGame, ...): the registered subtype in the machine's namespace (...Slot{id}).
        /// </summary>
        private Type GetMachineType<TBase>(int subGameId)
        {
            var machineNamespace = "." + string.Format(MachineNamespacePattern, subGameId);
            return _scope.ComponentRegistry.Registrations
                .Select(r => r.Activator.LimitType)
                .FirstOrDefault(t => t != typeof(TBase) && typeof(TBase).IsAssignableFrom(t) && t.Namespace != null
                    && t.Namespace.EndsWith(machineNamespace, StringComparison.Ordinal));
        }

        public void Dispose()
        {
            _cancellationTokenSource?.Cancel();
            _slotGame?.Unload();
            _builder?.Dispose();
            _resourceFactory?.Dispose();
            _dispatcher?.Dispose();
            _slotScope?.Dispose();
            _scope.Resolve<CurrentSlotIdStorage>().Reset();
        }
    }
}
