using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.API.Model.Contests;
using Slots.Common.API.Model.Rooms;
using Slots.Common.FeatureChecker;
using Slots.Common.Images;
using Slots.Common.Navigation;
using Slots.Common.Screen;
using Slots.Common.StagesBase;
using ZALVETIA.Common.Model.Events;
using ZALVETIA.Common.UI.Model.Rooms;
using ZALVETIA.Common.UI.Model.Slot;
using ZALVETIA.Common.UI.UserInterface.Jackpot;
using ZALVETIA.Common.UI.UserInterface.Lobby.Items;
using ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels;
using ZALVETIA.Common.UI.UserInterface.Lobby.Items.HighLimitRoom;
using ZALVETIA.Common.UserInterface.GameIconFactory;
using ZALVETIA.Common.UserInterface.GameIconFactory.Common;
using ZALVETIA.Common.UserInterface.Lobby.Items;

namespace ZALVETIA.Common.UI.UserInterface.Lobby
{
    /// <summary>
    /// The lobby: the holders of its three views (lobby, high limit room, golden room) with their rooms, one
    /// room shown at a time through the rooms manager, and the holders of the jackpot winners, the MCA and the
    /// advertising. Entering a room tells the game the room changed. The lobby room leads with the buttons of the
    /// other rooms (the high limit room's enters it, the golden room's raises GoldenRoomClicked) and the contests,
    /// a separator after them; a contest shows the icons of its machines that contests show. The back key asks
    /// OnBackRequested.
    /// </summary>
    public class LobbyScreen : ContainerNode, ILobbyScreen, ILobbyRooms, INavigationBackSupport
    {
        private readonly ISlotsManager _slotsManager;
        private readonly IViewContext _screen;
        private readonly IEventAggregator _eventAggregator;
        private readonly IUiControlFactory _uiControlFactory;
        private readonly IconImageProvider _iconImageProvider;
        private readonly Func<LoadImageHelper> _loadImageHelper;
        private readonly DynamicIconManager _dynamicIconManager;
        private readonly LobbyIconModelFactoryDecorator _iconModelFactory;
        private readonly List<ContainerNode> _viewHolders = new List<ContainerNode>();
        private List<ContestUserListResponse> _contests = new List<ContestUserListResponse>();
        private ContainerNode _contestsHolder;
        private SoundNode _music;
        private bool _musicPlaying;

        public LobbyScreen(Game game, IRoomsManager roomsManager, ISlotsManager slotsManager, IViewContext screen,
            IEventAggregator eventAggregator, IUiControlFactory uiControlFactory, IconImageProvider iconImageProvider,
            Func<LoadImageHelper> loadImageHelper, DynamicIconManager dynamicIconManager,
            LobbyIconModelFactory iconModelFactory, IFeaturesChecker featuresChecker)
            : base(game)
        {
            Id = nameof(LobbyScreen);
            LobbyScreenRoomsManager = roomsManager;
            _slotsManager = slotsManager;
            _screen = screen;
            _eventAggregator = eventAggregator;
            _uiControlFactory = uiControlFactory;
            _iconImageProvider = iconImageProvider;
            _loadImageHelper = loadImageHelper;
            _dynamicIconManager = dynamicIconManager;
            _iconModelFactory = new LobbyIconModelFactoryDecorator(iconModelFactory,
                (icon, gameId, location) => GameClicked?.Invoke(gameId, location),
                (gameId, location) => GameLongTap?.Invoke(gameId, location),
                button => GoldenRoomClicked?.Invoke(button), featuresChecker);

            LobbyBackgroundHolder = ViewHolder(nameof(LobbyBackgroundHolder));
            LobbyContentHolder = ViewHolder(nameof(LobbyContentHolder));
            HighlimitRoomBackgroundHolder = ViewHolder(nameof(HighlimitRoomBackgroundHolder));
            HighlimitRoomContentHolder = ViewHolder(nameof(HighlimitRoomContentHolder));
            GoldenRoomBackgroundHolder = ViewHolder(nameof(GoldenRoomBackgroundHolder));
            GoldenRoomContentHolder = ViewHolder(nameof(GoldenRoomContentHolder));
            JackpotWinnersBgHolder = Holder(nameof(JackpotWinnersBgHolder));
            McaHolder = Holder(nameof(McaHolder));
            AdvertisingHolder = Holder(nameof(AdvertisingHolder));
        }

        public event Action<int, GameIconLocation> GameClicked;
        public event Action<int, GameIconLocation> GameLongTap;
        public event Action<LobbyGoldenRoomButtonUiControl> GoldenRoomClicked;
        public event Action<RoomName> XmasRoomClicked;
        public event Action<RoomName> OpenNewXmasRoomClicked;
        public event Action<RoomName> OpenOldXmasRoomClicked;
        public event Action OpenXmasChallengeCenterClicked;
        public event Action CurrentRoomChanged;
        public event Action OpenContestItem;
        public event Action OpenInfinityChallengeMap;
        public event Func<bool> OnBackRequested;

        public IRoomsManager LobbyScreenRoomsManager { get; }

        public RoomName CurrentRoom { get; private set; }

        public bool FeaturedMachineSupported => _slotsManager.GetFeaturedMachine() != null;

        public bool TallIconSupported => _slotsManager.GetMachineWithTallIcon() != null;

        public bool EliteMachineSupported => _slotsManager.GetEliteMachine() != null;

        public ContainerNode LobbyContentHolder { get; }
        public ContainerNode LobbyBackgroundHolder { get; }
        public ContainerNode HighlimitRoomContentHolder { get; }
        public ContainerNode HighlimitRoomBackgroundHolder { get; }
        public ContainerNode GoldenRoomContentHolder { get; }
        public ContainerNode GoldenRoomBackgroundHolder { get; }
        public ContainerNode JackpotWinnersBgHolder { get; }
        public ContainerNode McaHolder { get; }
        public ContainerNode AdvertisingHolder { get; }

        /// <summary>Nothing of this lobby stays put while its rooms scroll.</summary>
        public float NotScrollableArea => 0f;

        /// <summary>How far the current room is scrolled down.</summary>
        public float ScrollOffset
        {
            get => CurrentScroll?.ContentOffset.Y ?? 0f;
            set
            {
                if (CurrentScroll != null) CurrentScroll.ContentOffset = new Vector2D(CurrentScroll.ContentOffset.X, value);
            }
        }

        private Monosyne.Scene.V3.Widgets.ScrollAreaNode CurrentScroll => LobbyScreenRoomsManager.GetRoomBuilder(CurrentRoom)?.RoomScroll;

        /// <summary>
        /// The rooms get the games of the last games info, the golden room only when the games info sets its
        /// level (the games info sets no big icons), and their icons, a click on one raising GameClicked; then the
        /// lobby opens in the lobby room.
        /// </summary>
        public async Task Init(IJackpotStickerIconsController jackpotIconsStickerController = null, IList<AbstractNode> specialBanners = null)
        {
            LobbyScreenRoomsManager.Init(_slotsManager.Games, null, _slotsManager.GetGoldenRoomLevel() > 0, this,
                jackpotIconsStickerController, specialBanners, _uiControlFactory, _iconImageProvider, _loadImageHelper, _dynamicIconManager);
            var lobby = LobbyScreenRoomsManager.GetRoomBuilder(RoomName.Lobby).RoomScroll;
            var highLimitRoom = _uiControlFactory.CreateAndInitialize<LobbyHighLimitRoomButtonUiControl>();
            highLimitRoom.InitializeIconControl(_uiControlFactory.CreateAndInitialize<LobbyHighLimitRoomIconUiControl>());
            highLimitRoom.SetReadyState();
            highLimitRoom.Button.Clicked += () => EnterToRoom(RoomName.HighLimit);
            lobby.AddContent(highLimitRoom);
            if (LobbyScreenRoomsManager.GetRoomNames().Contains(RoomName.GoldenRoom))
            {
                var goldenRoom = _uiControlFactory.CreateAndInitialize<LobbyGoldenRoomButtonUiControl>();
                goldenRoom.SetData(_iconModelFactory.GetGoldenRoomModel());
                lobby.AddContent(goldenRoom);
            }
            _contestsHolder = new ContainerNode(Game) { Id = "Contests" };
            lobby.AddContent(_contestsHolder);
            var separator = _uiControlFactory.CreateAndInitialize<LobbySeparatorUiControl>();
            separator.SetData(new IconSeparatorModel());
            lobby.AddContent(separator);
            await LobbyScreenRoomsManager.BuildRooms(_iconModelFactory);
            EnterToRoom(RoomName.Lobby, false);
        }

        /// <summary>A room the lobby does not have leaves the current one open.</summary>
        public async void EnterToRoom(RoomName roomName, bool usingTransitions = true)
        {
            if (!await LobbyScreenRoomsManager.OpenRoom(roomName, _screen)) return;
            CurrentRoom = roomName;
            CurrentRoomChanged?.Invoke();
            _eventAggregator.SendMessage(new RoomChangedEvent(roomName));
        }

        public void ExitFromRoom(bool usingTransitions = true)
        {
            if (CurrentRoom != RoomName.Lobby) EnterToRoom(RoomName.Lobby, usingTransitions);
        }

        public void SetLobbyView() => ShowView(LobbyContentHolder, LobbyBackgroundHolder);

        public void SetHighlimitView() => ShowView(HighlimitRoomContentHolder, HighlimitRoomBackgroundHolder);

        public void SetGoldenRoomView() => ShowView(GoldenRoomContentHolder, GoldenRoomBackgroundHolder);

        /// <summary>The contests lead the lobby: scrolling to them scrolls the room to its top.</summary>
        public void ScrollToContests(bool withAnimation)
        {
            if (_contests.Count == 0 || CurrentScroll == null) return;
            if (withAnimation) CurrentScroll.ScrollTo(new Vector2D(CurrentScroll.ContentOffset.X, 0f));
            else ScrollOffset = 0f;
        }

        /// <summary>
        /// The contests take the place of those shown before, each its machines' icons, the logo game's first.
        /// </summary>
        public void UpdateContests(List<ContestUserListResponse> contests, bool isStandalone)
        {
            _contests = contests ?? new List<ContestUserListResponse>();
            _contestsHolder.RemoveAllChildren(ComponentRemoveMode.Dispose);
            foreach (var contest in _contests.Select(_iconModelFactory.GetContestModel))
            {
                var item = new ContainerNode(Game) { Id = $"Contest{contest.SubContestId}" };
                foreach (var machine in contest.Machines.Where(m => _slotsManager.ShowInContests(m.MachineId)))
                {
                    var icon = contest.IconFactory();
                    icon.SetData(machine);
                    item.Add(icon);
                    _dynamicIconManager.QueueIcon(icon);
                }
                _contestsHolder.Add(item);
            }
        }

        /// <summary>Opens the game's room and scrolls it to the game's icon.</summary>
        public void ScrollToGame(int gameSubTypeId)
        {
            EnterToRoom(LobbyScreenRoomsManager.GetRoomNameByRoomId(_slotsManager.GetRoomIdForGame(gameSubTypeId)), false);
            var icon = CurrentScroll?.FindById($"Game{gameSubTypeId}");
            if (icon != null) ScrollOffset = icon.Position.Y;
        }

        /// <summary>The lobby's nodes follow the frame loop on their own; nothing here waits on the time.</summary>
        public void Update(GameTime time)
        {
        }

        /// <summary>Handled when a subscriber of OnBackRequested handles it.</summary>
        public bool OnNavigateBack() => OnBackRequested?.Invoke() ?? false;

        public void ChangeMusic(SoundNode music)
        {
            _music?.Stop();
            _music = music;
            if (_musicPlaying) _music?.Play();
        }

        public void PlayMusic()
        {
            _musicPlaying = true;
            _music?.Play();
        }

        public void StopMusic()
        {
            _musicPlaying = false;
            _music?.Stop();
        }

        private ContainerNode Holder(string id)
        {
            var holder = new ContainerNode(Game) { Id = id };
            Add(holder);
            return holder;
        }

        private ContainerNode ViewHolder(string id)
        {
            var holder = Holder(id);
            _viewHolders.Add(holder);
            return holder;
        }

        private void ShowView(ContainerNode content, ContainerNode background)
        {
            foreach (var holder in _viewHolders) holder.Visible = holder == content || holder == background;
        }
    }
}
