using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Autofac;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Events;
using Slots.Common.FeatureChecker;
using Slots.Common.Machines;
using Slots.Common.Navigation;
using Slots.Common.Scene.Components;
using Slots.Common.Screen;
using Slots.Common.Slot;
using Slots.Common.StagesBase;
using TelmeRia.Core;
using TelmeRia.Shared.Minigame;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.ReplaceWithCommonClasses;
using TelmeRia.Slot.SlotCommon;
using XLog;
using ZALVETIA.Common.UI.Model.Slot;
using ZALVETIA.Common.UserInterface.Slot;
using ZALVETIA.Common.UserInterface.TopPanel;

namespace ZALVETIA.Common.Stages
{
    /// <summary>
    /// The stage of a machine: the slot screen, its loading holder holding the machine's loading screen while the
    /// machine, made by the reels game factory for the game of the games info and put in the slot holder, loads
    /// from the game server; then the machine's parts are told the stage runs. The back key (the slot screen's
    /// navigation back) takes the player to the lobby; leaving the stage disposes the machine and the screen.
    /// The stage hosts the machine's bonus (SlotEvents.OnBonus): it plays the machine's minigame in the bonus holder.
    /// </summary>
    public class SlotStage : StageBase, ISlotStage, INavigationBackSupport, IListener<SlotEvents.OnBonus>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(SlotStage));

        private readonly int _gameId;
        private readonly ISlotsManager _slotsManager;
        private readonly IUiControlFactory _uiControlFactory;
        private readonly IComponentManager _componentManager;
        private readonly INavigationStackService _navigationStack;
        private readonly Func<ReelsGameFactory> _reelsGameFactory;
        private readonly IFeaturesChecker _featuresChecker;
        private readonly IEventAggregator _eventAggregator;
        private readonly IStageManager _stageManager;
        private readonly Func<LobbyStage> _lobbyStage;
        private readonly TopPanelController _topPanel;
        private readonly ILifetimeScope _scope;
        private readonly ISlotRequestFacade _requestFacade;
        private readonly IGameSession _gameSession;
        private SlotScreen _slotScreen;
        private ReelsGameFactory _factory;
        private AbstractNode _machine;
        private SlotFeatures _features;

        public SlotStage(int gameId, IViewContext screen, ISlotsManager slotsManager, IUiControlFactory uiControlFactory,
            IComponentManager componentManager, INavigationStackService navigationStack, Func<ReelsGameFactory> reelsGameFactory,
            IFeaturesChecker featuresChecker, IEventAggregator eventAggregator, IStageManager stageManager, Func<LobbyStage> lobbyStage,
            TopPanelController topPanel, ILifetimeScope scope, ISlotRequestFacade requestFacade, IGameSession gameSession)
            : base(screen)
        {
            _gameId = gameId;
            _slotsManager = slotsManager;
            _uiControlFactory = uiControlFactory;
            _componentManager = componentManager;
            _navigationStack = navigationStack;
            _reelsGameFactory = reelsGameFactory;
            _featuresChecker = featuresChecker;
            _eventAggregator = eventAggregator;
            _stageManager = stageManager;
            _lobbyStage = lobbyStage;
            _topPanel = topPanel;
            _scope = scope;
            _requestFacade = requestFacade;
            _gameSession = gameSession;
        }

        public override async Task EnterAsync()
        {
            _slotScreen = _uiControlFactory.CreateAndInitialize<SlotScreen>();
            _componentManager.Add(_slotScreen, new ComponentOption());
            _navigationStack.RegisterView(_slotScreen);
            _slotScreen.RegisterNavigationBack(this);
            _topPanel.Show(TopPanelState.Plugin, GoToLobby);

            _factory = _reelsGameFactory();
            _features = new SlotFeatures
            {
                IsBigWinEnabled = _featuresChecker.IsEnabled(FeatureType.BaseGame_BigWinMessaging),
                IsMegaWinEnabled = _featuresChecker.IsEnabled(FeatureType.BaseGame_MegaWinMessaging),
            };
            _machine = _factory.Create(new GameInfo(_slotsManager.GetGameInfo(_gameId).gameSubTypeId), true, _features);
            _slotScreen.SetSlot(_machine);
            // A bonus left open starts as the machine loads.
            _eventAggregator.AddListener(this);
            var preloader = _factory.CreatePreloader();
            _slotScreen.SetLoading(preloader.Node);
            Log.Info($"Loading machine {_gameId}");
            try
            {
                await _factory.LoadAsync();
            }
            catch (OperationCanceledException) when (StageCancellationToken.IsCancellationRequested)
            {
                // Left while loading: the screen went with its loading holder.
                return;
            }

            _slotScreen.RemoveLoading();
            preloader.Dispose();

            _eventAggregator.SendMessage(new MachineStageRunEvent());
            Log.Info($"Machine {_gameId} runs");
        }

        /// <summary>
        /// The back key leaves the machine for the lobby.
        /// </summary>
        public bool OnNavigateBack()
        {
            GoToLobby();
            return true;
        }

        public override void Exit()
        {
            base.Exit();
            _topPanel.Hide();
            _eventAggregator.RemoveListener(this);
            _factory?.Dispose();
            _navigationStack.UnregisterView(_slotScreen);
            _componentManager.Remove(_slotScreen, ComponentRemoveMode.Dispose);
            Log.Info($"Machine {_gameId} left");
        }

        public void Handle(SlotEvents.OnBonus message)
        {
            PlayBonusAsync(message);
        }

        /// <summary>
        /// Holds the machine (the bonus's awaiter) until its minigame ends, then tells whether it finished; the bonus is
        /// a popup over the machine meanwhile (its footer waits). A machine that is left meanwhile is not told.
        /// </summary>
        private async void PlayBonusAsync(SlotEvents.OnBonus message)
        {
            var awaiter = (Awaiter<bool>)message.Awaiter;
            _eventAggregator.SendMessage<SlotEvents.PopupIsOpened>();
            try
            {
                awaiter.Result = await PlayMinigameAsync(message.StartParams);
            }
            catch (OperationCanceledException) when (StageCancellationToken.IsCancellationRequested)
            {
                return;
            }
            _eventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
            awaiter.Release();
        }

        /// <summary>
        /// Makes the machine's minigame, shows its loading screen while it is created (its start step asked of the
        /// server) and loaded, then its scene in the bonus holder (the machine hidden when the bonus clears the
        /// screen), starts it and waits until it asks to close (the back key asks too); its win goes to the
        /// session's coins when it stops. True when it closed of itself; a bonus that names no minigame is not played.
        /// </summary>
        private async Task<bool> PlayMinigameAsync(MinigameStartParams startParams)
        {
            // A machine whose start params leave the sub-game id out (Slot100's) plays its own game's minigame.
            if (startParams.SubGameId == 0)
                startParams.SubGameId = _slotsManager.GetGameInfo(_gameId).gameSubTypeId;
            var type = MinigameType(startParams);
            if (type == null)
            {
                Log.Info($"Machine {_gameId}: no minigame plays bonus {startParams.StartRound}");
                return false;
            }

            using var scope = _scope.BeginLifetimeScope(builder => builder.RegisterType(type).ExternallyOwned());
            var minigame = (IBonusGame)scope.Resolve(type, new TypedParameter(typeof(MinigameStartParams), startParams),
                new TypedParameter(typeof(int), startParams.SubGameId));
            var close = new TaskCompletionSource<CloseRequestEventArgs>();
            minigame.CloseRequest += (sender, args) => close.TrySetResult(args);
            long won = 0;
            minigame.PointsChanged += (sender, args) =>
            {
                won += args.Count;
                _gameSession.AddToCoinsFromSlot(args.Count);
            };
            minigame.CreateLoadingScreen();
            _slotScreen.SetLoading(minigame.LoadingScene);
            _slotScreen.RegisterNavigationBack((INavigationBackSupport)minigame);
            Log.Info($"Machine {_gameId}: {type.Name} plays bonus {startParams.StartRound}");
            try
            {
                await minigame.CreateAsync(null, Size.Empty, _features, StageCancellationToken, _requestFacade, null, _eventAggregator);
                minigame.Load(StageCancellationToken);
                _slotScreen.RemoveLoading();
                minigame.DestroyLoadingScreen();
                _slotScreen.SetBonus(minigame.Scene);
                _machine.Visible = !startParams.ClearScreen;
                minigame.Start();
                var closed = await close.Task.WaitAsync(StageCancellationToken);
                minigame.Stop();
                _slotScreen.RemoveBonus();
                _machine.Visible = true;
                Log.Info($"Machine {_gameId}: {type.Name} closed{(closed.IsForceClose ? " before its end" : "")}, won {won}");
                return !closed.IsForceClose;
            }
            finally
            {
                _slotScreen.UnRegisterNavigationBack((INavigationBackSupport)minigame);
                minigame.Unload();
                minigame.Destroy();
            }
        }

        /// <summary>
        /// The minigame class (010's) named after the bonus's sub-game id (MiniGame4); where a machine has several
        /// (MiniGame179Book0, Book1, Book2), the one whose name ends in the start round.
        /// </summary>
        private static Type MinigameType(MinigameStartParams startParams)
        {
            var name = new Regex($"^MiniGame{startParams.SubGameId}(\\D\\w*)?$");
            var types = typeof(IBonusGame).Assembly.GetTypes()
                .Where(t => typeof(IBonusGame).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition && name.IsMatch(t.Name))
                .ToList();
            return types.Count == 1
                ? types[0]
                : types.SingleOrDefault(t => Regex.IsMatch(t.Name, $"\\D{startParams.StartRound}$"));
        }

        /// <summary>
        /// Runs on the game thread; a lobby that fails ends in the frame loop, as the game's other errors do.
        /// </summary>
        private async void GoToLobby()
        {
            await _stageManager.GoToAsync(_lobbyStage());
        }
    }
}
