using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ReplaceWithCommonClasses;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Models;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Machines;
using Slots.Common.Network.ApiRequests;
using Slots.Common.Slot;
using StartGameResponse = TelmeRia.Core.ReelNetAPI.StartGameResponse;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// The scene of a slot game: it asks the server for the machine's state and sends its spins
    /// through the spin facade, with the bet of the bet manager and the cheat area's last cheat.
    /// The environment and the components are handed to it once they are made; it loads them through their
    /// lifecycle and, unloaded, takes them back through the matching teardown.
    /// </summary>
    public class GraphicsSlotGame : ContainerNode
    {
        protected readonly ISlotRequestFacade _requestFacade;
        protected readonly IGameService _gameService;
        protected readonly ResponseConverter _respConverter;
        protected readonly GameInfo _gameInfo;
        protected readonly IGameSession _gameSession;
        public readonly ResponseWrapper ResponseWrapper;
        protected SpinFacade _spinFacade;
        protected MachineEnvironment _gameEnviroment;
        private List<ISlotComponent> _components;
        private LoadContext _loadContext;
        private readonly List<ISlotComponent> _loaded = new List<ISlotComponent>();
        private readonly List<ISlotComponent> _initialized = new List<ISlotComponent>();
        private readonly List<ISlotComponent> _subscribed = new List<ISlotComponent>();

        public SlotStateListener SlotStateListener { get; private set; }

        protected GameFeatureManager BetManager => _gameEnviroment.BetManager;

        protected CancellationTokenSource CancellationTokenSource => _gameEnviroment.CancellationTokenSource;

        protected virtual SpinFacade SpinFacade => _spinFacade ??= new SpinFacade(
            _requestFacade,
            _gameService,
            _respConverter,
            ResponseWrapper
        );

        public GraphicsSlotGame(GraphicsSlotGameParams slotGameParams) : base(slotGameParams.Game)
        {
            _requestFacade = slotGameParams.RequestFacade;
            _gameService = slotGameParams.GameService;
            _respConverter = slotGameParams.ResponseConverter;
            _gameInfo = slotGameParams.GameInfo;
            _gameSession = slotGameParams.GameSession;
            ResponseWrapper = GetResponseWrapper(slotGameParams.IsAutoSpinEnabled);
        }

        /// <summary>
        /// The facade the game's spins go through, for the machine's environment.
        /// </summary>
        public SpinFacade GetSpinFacade()
        {
            return SpinFacade;
        }

        public void SetGameEnvironment(MachineEnvironment environment)
        {
            _gameEnviroment = environment;
        }

        /// <summary>
        /// The slot state listener is the one among the slot's components.
        /// </summary>
        public void SetComponents(IEnumerable<ISlotComponent> components)
        {
            _components = components.ToList();
            SlotStateListener = components.OfType<SlotStateListener>().FirstOrDefault();
        }

        /// <summary>
        /// Runs the components through their lifecycle (ISlotComponent), each step over all of them in their order:
        /// the slot scene and the load while the machine's state is asked for; with the start response kept, the
        /// environment components' parts, the state machines (the game state machine is made in its component's
        /// Load), the bet manager built from the response, initialize and subscribe; then the slot starts.
        /// </summary>
        public async Task<StartGameResponse> LoadAsync(LoadContext context, Func<StartGameResponse, GameFeatureManager> buildFeatureManager)
        {
            _loadContext = context;
            context.ReelsGame.DoSpinRequestAsync += DoSpinRequestAsync;
            var endLoad = new TaskCompletionSource<bool>();
            var startGame = DoStartGameRequestAsync(endLoad.Task, CancellationTokenSource.Token);
            _components.ForEach(c => c.OnGameSceneLoaded(context.Scene));
            SetSlotParamsParts(context);
            _components.ForEach(c => { c.Load(context); _loaded.Add(c); });
            endLoad.SetResult(true);
            var response = await startGame;
            context.SlotParams.ValidateStartGameResponse(response, context.ReelsGame.GameConfig);

            var environmentComponents = _components.OfType<EnvironmentComponent>().ToList();
            environmentComponents.ForEach(c => c.ProcessEnvironment());
            _components.ForEach(c => c.InitializeStateMachine());
            _gameEnviroment.BetManager = buildFeatureManager(response);
            _components.ForEach(c => { c.Initialize(); _initialized.Add(c); });
            _components.ForEach(c => { c.Subscribe(); _subscribed.Add(c); });
            environmentComponents.ForEach(c => c.OnSlotStarted());
            return response;
        }

        /// <summary>
        /// The environment's parts that the slot params make: the reels config and the lines from the slot scene,
        /// the icon enumerator and the behaviours.
        /// </summary>
        protected virtual void SetSlotParamsParts(LoadContext context)
        {
            var slotParams = context.SlotParams;
            _gameEnviroment.ReelConfig = slotParams.CreateReelConfig(context.Scene);
            _gameEnviroment.IconEnumerator = slotParams.CreateIconEnumerator();
            _gameEnviroment.LineModel = slotParams.CreateLineModel(context.Scene, context.ResourceFactory);
            _gameEnviroment.BehaviorDescriptionProvider = slotParams.BehaviorDescriptionProvider;
        }

        /// <summary>
        /// The teardown of a load, in the reverse order of its steps: unsubscribe, deinitialize, unload with the
        /// load's context; each only for the components whose matching step completed (a load that failed or was
        /// cancelled midway is torn down as far as it went).
        /// </summary>
        public void Unload()
        {
            if (_loadContext == null)
                return;
            _subscribed.ForEach(c => c.Unsubscribe());
            _initialized.ForEach(c => c.Deinitialize());
            _loaded.ForEach(c => c.Unload(_loadContext));
            _subscribed.Clear();
            _initialized.Clear();
            _loaded.Clear();
            _loadContext = null;
        }

        /// <summary>
        /// The loaded machine's reels game runs its reel engine, and its game logic its events, with the scene's frames.
        /// </summary>
        public override void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels)
        {
            base.Update(time, transformModel, customModels);
            _loadContext?.ReelsGame.Update(time);
            _loadContext?.ReelsGame.GameLogic?.Update(time);
        }

        public GameComponent GetFreeSpinsBackground()
        {
            return this.BfSearch<GameComponent>(DefaultSlotIds.FreeSpinsBackground);
        }

        protected virtual ResponseWrapper GetResponseWrapper(bool isAutoSpinEnabled)
        {
            return new ResponseWrapper(isAutoSpinEnabled);
        }

        /// <summary>
        /// Asks for the machine's state until it comes (a cancelled request throws), lets
        /// responsePostProcess change the server's answer, updates the session's level and status,
        /// and waits for the load to end before the answer is kept and converted.
        /// </summary>
        protected virtual async Task<StartGameResponse> DoStartGameRequestAsync(Task endLoad, CancellationToken cancellationToken,
            Action<Slots.Common.API.Model.Machine.StartGameResponse> responsePostProcess = null)
        {
            var response = await _requestFacade.CallAndRepeatWhileFails(() => _gameService.StateAsync(_gameInfo.gameSubTypeId), cancellationToken);
            responsePostProcess?.Invoke(response);
            _gameSession.UpdateData(response.userLevel, response.userStatus);
            await endLoad;

            ResponseWrapper.ParseResponse(response);
            var startGameResponse = _respConverter.Convert<Slots.Common.API.Model.Machine.StartGameResponse, StartGameResponse>(response);
            ResponseWrapper.REStartGameResponse = startGameResponse;
            return startGameResponse;
        }

        /// <summary>
        /// The spin the reels game's game logic asks for (DoSpinRequestAsync). The cheat goes with one spin only: it is
        /// cleared once the spin has completed.
        /// </summary>
        protected virtual async Task<SpinResponse> DoSpinRequestAsync()
        {
            var result = await SpinFacade.SpinAsync(BetManager, _gameInfo.gameSubTypeId, _gameEnviroment.CheatArea, null, CancellationTokenSource.Token);
            _gameEnviroment.CheatArea.LastCheat = ApiRequest.Cheat.None;
            return result;
        }
    }
}
