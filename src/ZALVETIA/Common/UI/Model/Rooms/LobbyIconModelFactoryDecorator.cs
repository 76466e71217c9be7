/*
 * Wraps LobbyIconModelFactory and supplies the same open-slot and long-tap callbacks on every
 * call, so callers pass only slot ids or contest data. The golden room model also gets its enabled
 * flag from the feature checker. Every method forwards to the wrapped factory, so the caching
 * rules there still apply: a cached slot model keeps the callbacks it was first created with, and
 * ResetCache clears the shared caches for all users of that factory.
 */
using ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels;
using ZALVETIA.Common.UI.UserInterface.Lobby.Items;
using ZALVETIA.Common.UserInterface.GameIconFactory;
using ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems;
using ZALVETIA.Common.UserInterface.Lobby.Items;
using Slots.Common.API.Model.Contests;
using Slots.Common.FeatureChecker;

namespace ZALVETIA.Common.UI.Model.Rooms
{
    public class LobbyIconModelFactoryDecorator
    {
        private readonly LobbyIconModelFactory _lobbyIconModelFactory;
        /// <summary>
        /// These delegates go into every slot model built through this decorator; the wrapped
        /// factory keeps them only when it creates a slot model for the first time.
        /// </summary>
        public readonly System.Action<ILobbyIconUiControl, int, GameIconLocation> _openSlot;
        public readonly System.Action<int, GameIconLocation> _gameLongTap;
        private readonly System.Action<LobbyGoldenRoomButtonUiControl> _goToGoldenRoom;
        private readonly IFeaturesChecker _featuresChecker;

        public LobbyIconModelFactoryDecorator(LobbyIconModelFactory lobbyIconModelFactory,
            System.Action<ILobbyIconUiControl, int, GameIconLocation> openSlot, System.Action<int, GameIconLocation> gameLongTap,
            System.Action<LobbyGoldenRoomButtonUiControl> goToGoldenRoom, IFeaturesChecker featuresChecker)
        {
            _lobbyIconModelFactory = lobbyIconModelFactory;
            _openSlot = openSlot;
            _gameLongTap = gameLongTap;
            _goToGoldenRoom = goToGoldenRoom;
            _featuresChecker = featuresChecker;
        }

        public GameIconModel GetIconModel(int slot1Id, int slot2Id)
        {
            return _lobbyIconModelFactory.GetIconModel(slot1Id, slot2Id, _openSlot, _gameLongTap);
        }

        public BigIconModel GetBigIconModel(int slotId)
        {
            return _lobbyIconModelFactory.GetBigIconModel(slotId, _openSlot, _gameLongTap);
        }

        public GoldenRoomButtonModel GetGoldenRoomModel()
        {
            // The GoldenRooms feature is checked on each call, so a fresh model reflects the
            // current feature state.
            return _lobbyIconModelFactory.GetGoldenRoomModel(_goToGoldenRoom, 
                _featuresChecker.IsEnabled(FeatureType.GoldenRooms));
        }

        public ContestItemModel GetContestModel(ContestUserListResponse contestData)
        {
            return _lobbyIconModelFactory.GetContestModel(contestData, _openSlot, _gameLongTap);
        }

        public FaceLiftInlineGroupModel GetGroupButtonModel(int groupId)
        {
            return _lobbyIconModelFactory.GetGroupButtonModel(groupId);
        }

        public LobbyItemModel GetAllMineRoomModel(int slot1Id, int slot2Id)
        {
            // The wrapped factory builds the AllMine model only once, so the slot ids here count
            // only on the first call after a reset.
            return _lobbyIconModelFactory.GetAllMineRoomModel(slot1Id, slot2Id, _openSlot, _gameLongTap);
        }

        public LobbyItemModel GetXmas3RoomModel(int slot1Id, int slot2Id)
        {
            return _lobbyIconModelFactory.GetXmas3RoomModel(slot1Id, slot2Id, _openSlot, _gameLongTap);
        }

        public LobbyItemModel GetXmas4RoomModel(int slot1Id, int slot2Id)
        {
            return _lobbyIconModelFactory.GetXmas4RoomModel(slot1Id, slot2Id, _openSlot, _gameLongTap);
        }

        public void ResetCache()
        {
            _lobbyIconModelFactory.ResetCache();
        }
    }
}
