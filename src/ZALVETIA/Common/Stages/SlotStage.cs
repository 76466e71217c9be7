using System;
using System.Threading.Tasks;
using Monosyne.Components;
using Slots.Common;
using Slots.Common.Events;
using Slots.Common.FeatureChecker;
using Slots.Common.Navigation;
using Slots.Common.Scene.Components;
using Slots.Common.Screen;
using Slots.Common.Slot;
using Slots.Common.StagesBase;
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
    /// </summary>
    public class SlotStage : StageBase, ISlotStage, INavigationBackSupport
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
        private SlotScreen _slotScreen;
        private ReelsGameFactory _factory;

        public SlotStage(int gameId, IViewContext screen, ISlotsManager slotsManager, IUiControlFactory uiControlFactory,
            IComponentManager componentManager, INavigationStackService navigationStack, Func<ReelsGameFactory> reelsGameFactory,
            IFeaturesChecker featuresChecker, IEventAggregator eventAggregator, IStageManager stageManager, Func<LobbyStage> lobbyStage,
            TopPanelController topPanel)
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
        }

        public override async Task EnterAsync()
        {
            _slotScreen = _uiControlFactory.CreateAndInitialize<SlotScreen>();
            _componentManager.Add(_slotScreen, new ComponentOption());
            _navigationStack.RegisterView(_slotScreen);
            _slotScreen.RegisterNavigationBack(this);
            _topPanel.Show(TopPanelState.Plugin, GoToLobby);

            _factory = _reelsGameFactory();
            var features = new SlotFeatures
            {
                IsBigWinEnabled = _featuresChecker.IsEnabled(FeatureType.BaseGame_BigWinMessaging),
                IsMegaWinEnabled = _featuresChecker.IsEnabled(FeatureType.BaseGame_MegaWinMessaging),
            };
            var machine = _factory.Create(new GameInfo(_slotsManager.GetGameInfo(_gameId).gameSubTypeId), true, features);
            _slotScreen.SetSlot(machine);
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
            _factory?.Dispose();
            _navigationStack.UnregisterView(_slotScreen);
            _componentManager.Remove(_slotScreen, ComponentRemoveMode.Dispose);
            Log.Info($"Machine {_gameId} left");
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
