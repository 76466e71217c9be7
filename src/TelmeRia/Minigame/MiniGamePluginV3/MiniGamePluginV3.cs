/*
 * Runs a server-driven bonus pick game inside a slot. CreateAsync fetches the start bonus
 * response, then runs Create on a worker thread, which reads the XML game configuration from the
 * common package, builds the scene and a MiniGameEngine, and subscribes to its events. Each player
 * pick goes through Queue before being sent to the server. Each response is turned into engine
 * messages by the subclass, and then the next queued pick is sent. Start depends on StartMessage,
 * which only CreateCore sets, so it must follow CreateAsync. Dispose releases the engine, the
 * scene, the cached content nodes, the resource manager and the content provider.
 */
using ZALVETIA.Common.UI;
using ZALVETIA.Common.UserInterface.Slot;
using TelmeRia.Shared;
using TelmeRia.Shared.Minigame;
using TelmeRia.Shared.Minigame.MiniGamePluginV3.Resources;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Controls;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Preloader;
using ContentSystem;
using ContentSystem.Scenes;
using MinigameEngine.Core;
using MinigameEngine.Core.Configuration;
using MinigameEngine.Core.Extensions;
using MinigameEngine.Core.Helpers;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Configuration;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne;
using Monosyne.Components;
using Monosyne.Content;
using Monosyne.Contrib.Easing;
using Monosyne.Ext;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;
using Monosyne.Tools;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Authentication.SocialNetwork;
using Slots.Common.Machines;
using Slots.Common.Navigation;
using Slots.Common.Network.ApiRequests;
using Slots.Common.Slot;
using Slots.Common.Slot.Model;
using Slots.Common.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Logger = XLog.Logger;
using LoggerFactory = XLog.LogManager;

namespace TelmeRia.Minigame.MiniGamePluginV3
{
    /// <summary>
    /// Base for each concrete pick game. Subclasses decide how a server response becomes engine
    /// messages and how a restored session is rebuilt; networking, lifecycle and scene setup live
    /// here.
    /// </summary>
    public abstract class MiniGamePluginV3<TBonusResponse> : IBonusGame, INavigationBackSupport, IBonusResult
        where TBonusResponse : BonusLevelResponse
    {
        private static readonly Logger Log = LoggerFactory.Default.GetLogger("MiniGamePluginV3");

        /// <summary>
        /// Keys for values stored on round messages; of these, this class itself writes only
        /// FinishFormula and TotalWinResult.
        /// </summary>
        public const string SelectedIndex = "selectedIndex";
        public const string SelectedValue = "selectedValue";
        public const string SelectedState = "selectedState";
        public const string SelectedIndexes = "selectedIndexes";
        public const string SelectedValues = "selectedValues";
        public const string SelectedStates = "selectedStates";
        public const string NotSelectedIndexes = "notSelectedIndexes";
        public const string NotSelectedValues = "notSelectedValues";
        public const string NotSelectedStates = "notSelectedStates";
        public const string CoinsWin = "coinsWin";
        public const string WinAmount = "winAmount";
        public const string TotalWinResult = "TotalWinResult";
        public const string FinishFormula = "FinishFormula";
        public const string JackpotValue = "jackpotValue";
        public const string JackpotWin = "jackpotWin";
        /// <summary>
        /// Content nodes opened by GetContentManager, cached by path and disposed in Dispose.
        /// </summary>
        private readonly Dictionary<string, ContentNode> _nodes = new Dictionary<string, ContentNode>();

        /// <summary>
        /// One-shot flag: ActivateCheat sets it, and the first read of Cheat clears it, so only the
        /// next selection request carries the cheat.
        /// </summary>
        private bool _cheatOnNextSelection;

        public int SubGameId { get; }

        private readonly IGameService _gameService;

        private readonly MinigameStartParams _startParams;

        private IDisposable _soundChangedSubscriber;

        protected BonusState BonusGameState { get; set; }

        protected IMiniGame MiniGameEngine { get; set; }

        /// <summary>
        /// Only stores inputs and creates the content provider; network access and scene building
        /// wait for CreateAsync.
        /// </summary>
        protected MiniGamePluginV3(int subGameId, IGameService gameService, MinigameStartParams startParams, SlotsGame game)
        {
            SubGameId = subGameId;
            _gameService = gameService;
            _startParams = startParams;
            SlotsGame = game;
            Queue = new QueueManager<SelectionEventArgs>();
            RestoreMessages = new List<IMessageCore>();
            _contentProvider = Utils.GetContentProvider(game, this.GetPackageName());
        }

        /// <summary>
        /// We can't create it directly because of the kibana logger issue.
        /// We shouldn't try to load external packages before kibana logger initialization.
        /// </summary>
        public virtual void CreateLoadingScreen()
        {
            // The package node is disposed once the loading scene is built from it, instead of
            // being cached in _nodes.
            ContentNode packageNode = _contentProvider.Get("loading");
            var loadingScene = packageNode.ContentManager.Load<AbstractNode>("scene.object");
            _loadingScreen = new PreloaderControlV3(loadingScene);
            // Layout-based scenes position themselves, so only the others are centred by hand.
            if (!loadingScene.IsLayoutBased())
            {
                Utils.CenterScene(_loadingScreen.Node, SlotsGame);
            }
            packageNode.Dispose();
        }

        public void DestroyLoadingScreen()
        {
            if (_loadingScreen != null)
            {
                _loadingScreen.Dispose();
                _loadingScreen = null;
            }
        }

        /// <summary>
        /// The request facade and a fresh cancel source are set before the start request because
        /// GetStartBonusAsync uses both. That request runs on _cancelSource, not on token. A
        /// cancelled token is only checked after the response arrives, which stops the build before
        /// Create runs.
        /// </summary>
        public async Task CreateAsync(
            ContainerNode contestContainerNode,
            Size leftSideInteractivePanelsSize,
            SlotFeatures pluginFeatures,
            CancellationToken token,
            ISlotRequestFacade requestFacade,
            ISocialService socialService,
            IEventAggregator eventAggregator)
        {
            ResourceManager = new MinigameResourceManager(SlotsGame, _contentProvider, this.GetPackageName());
            _slotRequestFacade = requestFacade;
            EventAggregator = eventAggregator;
            _cancelSource = new CancellationTokenSource();
            StartBonusGameMessage = await GetStartBonusAsync(BonusId);
            token.ThrowIfCancellationRequested();
            await Task.Run(() =>
            {
                Create(SlotsGame, StartBonusGameMessage);
            });
        }

        /// <summary>
        /// SafeCall runs the start request under the plugin's own cancel source; what comes back on
        /// failure is up to the facade.
        /// </summary>
        protected async Task<TBonusResponse> GetStartBonusAsync(int bonusId)
        {
            return await _slotRequestFacade.SafeCall(() => StartRequestAsync(bonusId), _cancelSource.Token);
        }

        /// <summary>
        /// The order matters: bonus state from the start response, the fade element, the scene with
        /// colour modulation and non-premultiplied alpha blending, optional footer scaling, then
        /// the engine. Subscribe comes last because it does nothing while MiniGameEngine is still
        /// null.
        /// </summary>
        protected void Create(SlotsGame game, TBonusResponse startGameMessage)
        {
            BonusGameState = startGameMessage.GetBonusState();
            _loadingScreen?.UpdateLoadingStatus(50);
            FadeElement = new FadeElement(game);
            Scene = new RenderStatesControlNode(game);
            Utils.AddColorModulateEffect(Scene, game);
            Scene.GetRenderStates().BlendState = game.RenderSupport.BlendStatesManager.NonPremultAlphaBlend;
            Scene.Initialize();
            if (_startParams.ShowFooter)
            {
                CreateFooter();
            }
            CreateCore(startGameMessage, ReadConfiguration(game));
            Subscribe();
        }

        private void CreateFooter()
        {
            // On iPad the fade layer is scaled to 1.2 and the scene is shifted 70 units right, on
            // top of whatever AddIpadScale applies.
            Utils.AddIpadScale(Scene.GetTransformModel());

            if (Utils.IsIPad)
            {
                FadeElement.SceneElement.GetTransformModel().Scale = new Vector2D((float)1.2, (float)1.2);
                Scene.GetTransformModel().Position += new Vector2D(70, 0);
            }
        }

        /// <summary>
        /// A restored session takes its start message from CreateRestoreMessages. IsRestore is set
        /// on both that message and its round message only if RestoreMessages ended up with at
        /// least one entry. A new session starts from a winning RoundMessage, lets the subclass
        /// fill it, and wraps it as round initialRoundId (0 by default).
        /// </summary>
        protected virtual void CreateCore(TBonusResponse startGameMessage, MiniGameConfiguration gameConfig, int initialRoundId = 0)
        {
            MiniGameEngine = new MiniGameEngine(Scene, gameConfig, FadeElement, new UtilsService(), ResourceManager, SceneVersion);
            var isRestore = BonusGameState == BonusState.Restored;
            if (isRestore)
            {
                StartMessage = CreateRestoreMessages(startGameMessage);
                StartMessage.IsRestore = StartMessage.RoundMessage.IsRestore = RestoreMessages.Any();
            }
            else
            {
                var startMessage = new RoundMessage(MessageResult.Win);
                //Bonus game restore contains all bonus game messages. Start message initialized there
                InitializeStartMessage(startMessage, startGameMessage);
                StartMessage = new NextRoundMessage(initialRoundId, startMessage);
            }
            LoadRound(isRestore);
        }

        /// <summary>
        /// Overrides receive isRestore to choose their own loading; the base loads StartMessage
        /// with true in both cases.
        /// </summary>
        protected virtual void LoadRound(bool isRestore)
        {
            MiniGameEngine.LoadRound(StartMessage, true);
        }

        protected abstract INextRoundMessage CreateRestoreMessages(TBonusResponse bonusMessage);

        public event EventHandler<CountChangedEventArgs> PointsChanged;
        public event EventHandler<CountChangedEventArgs> ExperienceChanged;
        public event EventHandler<CountChangedEventArgs> ExperienceMultiplierChanged;
        public event EventHandler<CloseRequestEventArgs> CloseRequest;

        /// <summary>
        /// Returns null when the call throws. OperationCanceledException is swallowed silently; any
        /// other exception is logged.
        /// </summary>
        protected async Task<StartGameResponse> GetStateAsync()
        {
            StartGameResponse response = null;
            try
            {
                using (var ts = new CancellationTokenSource())
                {
                    response = await _slotRequestFacade.CallAndRepeatWhileFails(async () => await _gameService.StateAsync(SubGameId), ts.Token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                Log.Error($"Unable to get start game response: {e.Message}");
            }

            return response;
        }

        /// <summary>
        /// The fetched state, null if the fetch failed, is wrapped in ProgressiveBonusCompleted;
        /// the send task is discarded, not awaited.
        /// </summary>
        protected async void SendProgressiveCompletedEvent()
        {
            var state = await GetStateAsync();
            _ = EventAggregator.SendMessageAsync(new SlotEvents.ProgressiveBonusCompleted(state));
        }

        /// <summary>
        /// Path inside the common package zip; overrides can point to another config file.
        /// </summary>
        protected virtual string GetConfigFileName()
        {
            return "bonus/config.xml";
        }

        /// <summary>
        /// Opens the config inside the common package zip through platform package storage. The
        /// stream closes when this method returns, while the reader is kept in _reader and disposed
        /// in Dispose. FixConfig runs before the config reaches the engine, so overrides can patch
        /// it.
        /// </summary>
        private MiniGameConfiguration ReadConfiguration(SlotsGame game)
        {
            var fileName = $"{this.GetGameCommonPacakgeName()}.zip";
            using (var stream = game.Platform.GetPackageStorageStream(fileName, GetConfigFileName()))
            {
                _reader = new XmlMiniGameConfigurationReader(stream.Value);
                var config = _reader.Read();
                FixConfig(config);
                return config;
            }
        }

        protected virtual void FixConfig(MiniGameConfiguration config)
        {
        }

        protected abstract IEnumerable<IMessageCore> ConvertResponseToMessage(TBonusResponse response, int localSelection);

        protected virtual void InitializeStartMessage(IRoundMessage initMessage, TBonusResponse bonusMessage)
        {
        }

        public void Load(CancellationToken cancellationToken)
        {
            // Moves the loading bar from 80 to 100 around a second scene initialisation; Create
            // has already initialised the scene once.
            _loadingScreen?.UpdateLoadingStatus(80);
            Scene.Initialize();
            _loadingScreen?.UpdateLoadingStatus(100);
        }

        /// <summary>
        /// Reports the final win through PointsChanged only when the server has closed the bonus;
        /// UpdateWinInfo set ShareTotalWin from that closing response.
        /// </summary>
        public virtual void Stop()
        {
            if (BonusGameState == BonusState.Closed)
            {
                PointsChanged?.Invoke(this, new CountChangedEventArgs(ShareTotalWin));
            }
        }

        public void Destroy()
        {
            Dispose();
        }

        public void Unload()
        {
            Scene?.Deinitialize();
        }

        /// <summary>
        /// Hands the engine the start message and the replay list; for a new session nothing in
        /// this class adds to RestoreMessages.
        /// </summary>
        public virtual void Start()
        {
            MiniGameEngine.Start(StartMessage, RestoreMessages);
        }

        /// <summary>
        /// Scene and engine are each null-checked, so pausing before creation or after Dispose does
        /// nothing to them.
        /// </summary>
        public void Pause(bool pause)
        {
            if (Scene != null)
            {
                Scene.Active = !pause;
            }
            MiniGameEngine?.Pause(pause);
        }

        /// <summary>
        /// Unsubscribes first, so no engine event reaches the plugin while it is torn down.
        /// ResourceManager and _contentProvider are disposed without null checks, so this expects
        /// CreateAsync to have set ResourceManager.
        /// </summary>
        public virtual void Dispose()
        {
            Unsubscribe();
            IsDisposed = true;
            if (MiniGameEngine != null)
            {
                MiniGameEngine.Dispose();
                MiniGameEngine = null;
            }
            Scene?.Dispose();
            foreach (var pair in _nodes)
            {
                pair.Value.Dispose();
            }
            ResourceManager.Dispose();
            _contentProvider.Dispose();
            if (_soundChangedSubscriber != null)
            {
                _soundChangedSubscriber.Dispose();
                _soundChangedSubscriber = null;
            }
            _reader?.Dispose();
        }

        /// <summary>
        /// Opens each path's content node once and reuses it afterwards; the nodes live until
        /// Dispose.
        /// </summary>
        protected IContentManager GetContentManager(string path)
        {
            if (!_nodes.ContainsKey(path))
            {
                var node = _contentProvider.Get(path);
                _nodes[path] = node;
            }
            return _nodes[path].ContentManager;
        }

        protected virtual IRoundMessage GetRoundMessage(long totalWin, int picks, int selectedValue, int selectionIndex)
        {
            return new RoundMessage(MessageResult.Win)
            {
                TotalWin = totalWin,
                Picks = picks,
                SelectedValue = selectedValue,
                SelectionArgs = GetSelectionArgs(selectionIndex)
            };
        }

        /// <summary>
        /// With no previous pick, the value sent is -1. If the server's index matches the last
        /// pick, that pick's args are reused as they are. Otherwise the index must be valid for the
        /// current round, and the new args keep the value that was sent while RestoredIndex records
        /// the player's own index. Example: the player picked 3 and the server answers for 5,
        /// giving args(5, value of pick 3) with RestoredIndex holding 3.
        /// </summary>
        protected SelectionEventArgs GetSelectionArgs(int userSelection)
        {
            if (LastSelection == null)
            {
                return new SelectionEventArgs(userSelection, -1);
            }
            if (userSelection == LastSelection.Index)
            {
                return LastSelection;
            }
            ValidateServerSelection(userSelection);
            return new SelectionEventArgs(userSelection, LastSelection.ValueToServer) { RestoredIndex = { LastSelection.Index } };
        }

        /// <summary>
        /// Throws ArgumentException when the index is not among the current round's indices, which
        /// stops that response from being applied.
        /// </summary>
        private void ValidateServerSelection(int userSelection)
        {
            var selectionInfo = MiniGameEngine.GetSelectionInfo(MiniGameEngine.CurrentRoundIndex);
            if (!selectionInfo.AllIndex.Contains(userSelection))
            {
                throw new ArgumentException($"Game: {SubGameId}. Server return invalid index: {userSelection}, client send: {LastSelection.Index}");
            }
        }

        /// <summary>
        /// A null or empty formula is replaced by one BonusHelper builds from the response's total
        /// win and total bet; the formula and the total win go under the shared keys.
        /// </summary>
        protected virtual IRoundMessage GetFinishMessage(TBonusResponse response, string formula = null)
        {
            RoundMessage result = new RoundMessage(MessageResult.Win);
            if (string.IsNullOrEmpty(formula))
            {
                formula = BonusHelper.GetFinishFormula(response.totalWin, response.totalbet);
            }
            result.SetValue(FinishFormula, formula);
            result.SetValue(TotalWinResult, response.totalWin);
            return result;
        }

        protected virtual void OnRoundReady(object sender, RoundReadyEventArgs e)
        {
        }

        /// <summary>
        /// Requests closing first, then detaches from the engine so no further engine events
        /// arrive.
        /// </summary>
        protected void OnMiniGameEnded(object sender, IGameMessage e)
        {
            RaiseCloseEvent();
            Unsubscribe();
        }

        /// <summary>
        /// A new round drops picks queued for the previous one and reopens the queue that
        /// OnResponse stops when the bonus closes.
        /// </summary>
        protected virtual void OnRoundLoaded(object sender, EventArgs e)
        {
            ClearMessagesQuery();
            StopMessagesQueue(false);
        }

        protected readonly List<IMessageCore> RestoreMessages;

        protected readonly QueueManager<SelectionEventArgs> Queue;

        protected SelectionEventArgs LastSelection;

        /// <summary>
        /// Must mirror Subscribe exactly so every handler added there is removed.
        /// </summary>
        private void Unsubscribe()
        {
            if (MiniGameEngine != null)
            {
                MiniGameEngine.OnUserSelection -= OnUserSelection;
                MiniGameEngine.OnGameEnded -= OnMiniGameEnded;
                MiniGameEngine.OnRoundReady -= OnRoundReady;
                MiniGameEngine.OnRoundLoaded -= OnRoundLoaded;
            }
        }

        private void Subscribe()
        {
            if (MiniGameEngine != null)
            {
                MiniGameEngine.OnUserSelection += OnUserSelection;
                MiniGameEngine.OnGameEnded += OnMiniGameEnded;
                MiniGameEngine.OnRoundReady += OnRoundReady;
                MiniGameEngine.OnRoundLoaded += OnRoundLoaded;
            }
        }

        /// <summary>
        /// Queue.Proceed decides whether this pick goes out now. A null result sends nothing; after
        /// each response, ProcessMessagesToServer asks the queue again. The request task is not
        /// awaited.
        /// </summary>
        protected virtual void OnUserSelection(object sender, SelectionEventArgs e)
        {
            var selection = Queue.Proceed(e);
            if (selection != null)
            {
                LastSelection = selection;
                SendSelectionRequestAsync(e.ValueToServer);
            }
        }

        /// <summary>
        /// Ignored once Dispose has cleared the engine. On a closing response the engine stops, and
        /// the queue is stopped and emptied before the final messages are delivered. Messages are
        /// collected with ToList and passed to the engine one at a time with false.
        /// </summary>
        protected virtual void OnResponse(TBonusResponse response, int selection)
        {
            if (MiniGameEngine == null)
            {
                return;
            }
            BonusGameState = response.GetBonusState();
            if (BonusGameState == BonusState.Closed)
            {
                MiniGameEngine.Stop();
                StopMessagesQueue(true);
                ClearMessagesQuery();
            }
            UpdateWinInfo(response);
            var messages = ConvertResponseToMessage(response, selection).ToList();
            foreach (var msg in messages)
            {
                MiniGameEngine.ProceedMessage(msg, false);
            }
            ProcessMessagesToServer();
        }

        private void ProcessMessagesToServer()
        {
            var selection = Queue.Proceed();
            if (selection != null)
            {
                LastSelection = selection;
                SendSelectionRequestAsync(LastSelection.ValueToServer);
            }
        }

        /// <summary>
        /// Only a closing response sets ShareTotalWin, with totalWin cast to long.
        /// </summary>
        protected void UpdateWinInfo(TBonusResponse response)
        {
            if (BonusGameState == BonusState.Closed)
            {
                ShareTotalWin = (long)response.totalWin;
            }
        }

        protected void ClearMessagesQuery()
        {
            Queue.Clear();
        }

        protected void StopMessagesQueue(bool isStop)
        {
            Queue.IsStop = isStop;
        }

        private void RaiseCloseEvent()
        {
            CloseRequest?.Invoke(this, new CloseRequestEventArgs(_startParams));
        }

        /// <summary>
        /// Sent with BonusAction.None and the bonus id; a selection request uses BonusAction.Play
        /// and the selection value instead.
        /// </summary>
        protected virtual async Task<TBonusResponse> StartRequestAsync(int bonusId)
        {
            return await _gameService.BonusAsync<TBonusResponse>(bonusId, SubGameId, BonusAction.None);
        }

        /// <summary>
        /// Cheat is read inside the lambda, so if the facade invokes it more than once, only the
        /// first attempt carries the cheat.
        /// </summary>
        protected virtual async Task SendSelectionRequestAsync(int selection)
        {
            try
            {
                var response = await _slotRequestFacade.CallAndRepeatWhileFails(() => _gameService.BonusAsync<TBonusResponse>(selection, SubGameId, BonusAction.Play, Cheat), _cancelSource.Token);
                // Cancellation skips OnResponse. Other exceptions are logged here.
                OnResponse(response, selection);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                Log.Error($"Game: {SubGameId}. Selection request failed: {e}");
            }
        }

        /// <summary>
        /// Reading this property resets the flag, so it yields NextBonusStep at most once per
        /// ActivateCheat call.
        /// </summary>
        private ApiRequest.Cheat Cheat
        {
            get
            {
                var result = _cheatOnNextSelection ? ApiRequest.Cheat.NextBonusStep : ApiRequest.Cheat.None;
                _cheatOnNextSelection = false;
                return result;
            }
        }

        public bool IsDisposed { get; private set; }

        public void ActivateCheat()
        {
            _cheatOnNextSelection = true;
        }

        /// <summary>
        /// Always reports the back press as handled. The close is forced while the bonus state is
        /// anything other than Closed.
        /// </summary>
        public bool OnNavigateBack()
        {
            CloseRequest?.Invoke(this, new CloseRequestEventArgs(_startParams) { IsForceClose = BonusGameState != BonusState.Closed });
            return true;
        }

        public virtual void Initialize()
        {
        }

        public virtual void Deinitialize()
        {
        }

        /// <summary>
        /// Token for start and selection requests. CreateAsync creates it, and subclasses reach it
        /// through CancellationTokenSource.
        /// </summary>
        private CancellationTokenSource _cancelSource;

        protected TBonusResponse StartBonusGameMessage { get; private set; }

        protected SlotsGame SlotsGame { get; }

        protected CancellationTokenSource CancellationTokenSource => _cancelSource;

        public ContainerNode Scene { get; private set; }

        /// <summary>
        /// Null when no loading screen was created or after DestroyLoadingScreen.
        /// </summary>
        public AbstractNode LoadingScene => _loadingScreen?.Node;

        protected MinigameResourceManager ResourceManager;

        private ISlotPreloaderControl _loadingScreen;

        private XmlMiniGameConfigurationReader _reader;

        public SceneVersion SceneVersion => _startParams.SceneVersion;

        protected INextRoundMessage StartMessage;

        protected IEventAggregator EventAggregator;

        private ISlotRequestFacade _slotRequestFacade;

        /// <summary>
        /// Final bonus win, set from the closing response and reported by Stop.
        /// </summary>
        public long ShareTotalWin { get; protected set; }

        /// <summary>
        /// Bonus id used for the start request, taken from the start parameters' StartRound.
        /// </summary>
        public int BonusId => _startParams.StartRound;

        public int InitialLines => _startParams.LinesCount;

        public double InitialBet => _startParams.Bet.Value;

        public int ProgressBonusId => _startParams.ProgressiveBonus.BonusId;

        protected IFadeElement FadeElement;

        public int FreeSpinsCount { get; protected set; }

        private readonly IContentProvider _contentProvider;
    }
}
