/*
 * Builds and caches the binding models behind lobby tiles. Slot models are cached by slot id in
 * two dictionaries, one for regular icons and one for big icons, and a repeated request returns
 * the same SlotModel object. Pair, big icon, contest and room models are built around these cached
 * slot models, with overlay controllers and counter controls from injected factories. The three
 * room models are also stored in fields, so the cached getters can return them. ResetCache
 * deinitializes and drops every cached slot model and clears the AllMine and Xmas3 room fields.
 */
using ZALVETIA.Common.UI.UserInterface.Jackpot;
using ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels;
using ZALVETIA.Common.UserInterface.Lobby.Items.GeneralBigButtonItem;
using ZALVETIA.Common.UI.UserInterface.Progress;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.Model.Rooms.OverlayControllers;
using ZALVETIA.Common.UI.UserInterface.Lobby.Items;
using ZALVETIA.Common.UserInterface.GameIconFactory;
using ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems;
using ZALVETIA.Common.UserInterface.Lobby.Items;
using Slots.Common.API.Model.Contests;
using Slots.Common.RemoteResource.Assets;
using Slots.Common.RemoteResource.Assets.Model;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.Model.Rooms
{
    public class LobbyIconModelFactory
    {
        private readonly IUiControlFactory _uiFactory;
        private readonly IRemoteAssetsCommander _remoteAssetsCommander;
        private readonly System.Func<BigIconOverlayController> _bigIconOverlayControllerFactory;
        private readonly System.Func<Xmas4OverlayController> _xmas4OverlayControllerFactory;

        /// <summary>
        /// GetAllMineRoomModel reuses _allMineModel once it is built. The Xmas3 and Xmas4 fields
        /// are overwritten on every build and read back by the cached getters.
        /// </summary>
        private InlineJackpotRoomModel _allMineModel;
        private InlineJackpotRoomModel _xmas3Model;
        private InlineProgressRoomModel _xmas4Model;

        /// <summary>
        /// The same slot id can appear both as a regular icon and as a big icon; each use gets its
        /// own SlotModel.
        /// </summary>
        private readonly Dictionary<int, SlotModel> _regularSlotModels = new Dictionary<int, SlotModel>();
        private readonly Dictionary<int, SlotModel> _bigSlotModels = new Dictionary<int, SlotModel>();

        public LobbyIconModelFactory(IUiControlFactory uiFactory, IRemoteAssetsCommander remoteAssetsCommander,
            System.Func<BigIconOverlayController> bigIconOverlayControllerFactory,
            System.Func<Xmas4OverlayController> xmas4OverlayControllerFactory)
        {
            _uiFactory = uiFactory;
            _remoteAssetsCommander = remoteAssetsCommander;
            _bigIconOverlayControllerFactory = bigIconOverlayControllerFactory;
            _xmas4OverlayControllerFactory = xmas4OverlayControllerFactory;
        }

        /// <summary>
        /// Gathers entries from both caches whose key equals the id, so it returns zero, one or two
        /// models. A slot cached as both regular and big yields two distinct models, which Union
        /// keeps apart.
        /// </summary>
        public IEnumerable<SlotModel> GetSlotModels(long id)
        {
            return _regularSlotModels.Union(_bigSlotModels).Where(x => x.Key == id).Select(x => x.Value);
        }

        /// <summary>
        /// Looks up the regular cache only, matching on MachineId, which GetCachedSlotModel sets
        /// equal to the key. It returns null when that slot was never requested and never creates a
        /// model.
        /// </summary>
        public SlotModel GetRegularSlotModel(int id)
        {
            return _regularSlotModels.Values.FirstOrDefault(x => x.MachineId == id);
        }

        public GameIconModel GetIconModel(int slot1Id, int slot2Id, System.Action<ILobbyIconUiControl, int, GameIconLocation> openSlot,
            System.Action<int, GameIconLocation> gameLongTap)
        {
            // Both slots of a pair come from the regular cache.
            return new GameIconModel(
                GetCachedSlotModel(slot1Id, openSlot, gameLongTap, _regularSlotModels),
                GetCachedSlotModel(slot2Id, openSlot, gameLongTap, _regularSlotModels)
            );
        }

        public BigIconModel GetBigIconModel(int slotId, System.Action<ILobbyIconUiControl, int, GameIconLocation> openSlot,
            System.Action<int, GameIconLocation> gameLongTap)
        {
            // The slot model is shared through the big cache, but every call creates a new overlay
            // controller.
            return new BigIconModel(GetCachedSlotModel(slotId, openSlot, gameLongTap, _bigSlotModels), 
                _bigIconOverlayControllerFactory.Invoke());
        }

        private SlotModel GetCachedSlotModel(int slotId, System.Action<ILobbyIconUiControl, int, GameIconLocation> openSlot,
            System.Action<int, GameIconLocation> gameLongTap, Dictionary<int, SlotModel> cache)
        {
            // The first request for a slot fixes its click and long-click callbacks; later calls
            // with other delegates get the existing model unchanged.
            if (!cache.ContainsKey(slotId))
            {
                cache[slotId] = new SlotModel
                {
                    MachineId = slotId,
                    ClickAction = openSlot,
                    LongClickAction = gameLongTap
                };
            }

            return cache[slotId];
        }

        /// <summary>
        /// Same as GetBigIconModel, including the shared big cache, but with the Xmas4 overlay
        /// controller.
        /// </summary>
        private BigIconModel GetXmas4BigIconModel(int slotId, System.Action<ILobbyIconUiControl, int, GameIconLocation> openSlot,
            System.Action<int, GameIconLocation> gameLongTap)
        {
            return new BigIconModel(GetCachedSlotModel(slotId, openSlot, gameLongTap, _bigSlotModels),
                _xmas4OverlayControllerFactory.Invoke());
        }

        public ContestItemModel GetContestModel(ContestUserListResponse contestData, System.Action<ILobbyIconUiControl, int, GameIconLocation> openSlot,
            System.Action<int, GameIconLocation> gameLongTap)
        {
            var listEntity = contestData.ContestListEntity;
            var modelArray = new SlotModel[listEntity.GameSubtypeId.Count];
            // Moves the logo game to index 0 and keeps the rest in order. For ids [5, 9, 7] with
            // logo 9, the offset starts at 1: 5 goes to index 1, 9 goes to index 0 and resets the
            // offset, and 7 stays at index 2, giving [9, 5, 7].
            var offset = listEntity.GameSubtypeId.Any(id => id == listEntity.LogoGameSubTypeId) ? 1 : 0;
            for (int i = 0; i < modelArray.Length; i++)
            {
                if (contestData.ContestListEntity.GameSubtypeId[i] == contestData.ContestListEntity.LogoGameSubTypeId)
                {
                    modelArray[0] = GetCachedSlotModel(contestData.ContestListEntity.GameSubtypeId[i], openSlot, gameLongTap, 
                        _regularSlotModels);
                    // After the logo the offset is zero, so later games fill their own index. If
                    // no id matches the logo, the offset starts at zero and the order is kept.
                    offset = 0;
                }
                else
                {
                    modelArray[i + offset] = GetCachedSlotModel(contestData.ContestListEntity.GameSubtypeId[i],
                        openSlot, gameLongTap, _regularSlotModels);
                }
            }

            // The last argument is a factory, so the downloading control is created only when the
            // contest model asks for it.
            return new ContestItemModel(contestData.ContestListEntity.SubContestId, modelArray, listEntity.Ttf, contestData.Rank,
                listEntity.Duration, listEntity.Name, listEntity.Jackpot, listEntity.PassedEligibilityThreshold, 
                () => _uiFactory.CreateAndInitialize<LobbyIconDownloadingUiControl>());
        }

        public SlotModel GetSlotModel(int slotId, System.Action<ILobbyIconUiControl, int, GameIconLocation> openSlot, System.Action<int, GameIconLocation> gameLongTap)
        {
            return GetCachedSlotModel(slotId, openSlot, gameLongTap, _regularSlotModels);
        }

        public GoldenRoomButtonModel GetGoldenRoomModel(System.Action<LobbyGoldenRoomButtonUiControl> goToGoldenRoom, 
            bool goldenRoomEnabled)
        {
            return new GoldenRoomButtonModel { OnClick = goToGoldenRoom, GoldenRoomEnabled = goldenRoomEnabled };
        }

        public FaceLiftInlineGroupModel GetGroupButtonModel(int groupId)
        {
            return new FaceLiftInlineGroupModel(groupId, null);
        }

        public FaceLiftGroupModel GetFaceLiftGroupModel(int slotId, System.Action<ILobbyIconUiControl, int, GameIconLocation> openSlot, 
            System.Action<int, GameIconLocation> gameLongTap)
        {
            // Uses the big cache and the big-icon overlay controller, like GetBigIconModel.
            return new FaceLiftGroupModel(GetCachedSlotModel(slotId, openSlot, gameLongTap, _bigSlotModels),
                _bigIconOverlayControllerFactory.Invoke());
        }

        /// <summary>
        /// Returns null until GetAllMineRoomModel has built a model, and again after ResetCache.
        /// </summary>
        public InlineJackpotRoomModel GetCachedAllMineRoomModel()
        {
            return _allMineModel;
        }

        public InlineJackpotRoomModel GetCachedXmas3RoomModel()
        {
            return _xmas3Model;
        }

        /// <summary>
        /// Returns the model from the last GetXmas4RoomModel call, or null if none has been built.
        /// </summary>
        public InlineProgressRoomModel GetCachedXmas4RoomModel()
        {
            return _xmas4Model;
        }

        public LobbyItemModel GetAllMineRoomModel(int slot1Id, int slot2Id, System.Action<ILobbyIconUiControl, int, GameIconLocation> openSlot, System.Action<int, GameIconLocation> gameLongTap)
        {
            // Once built, the AllMine model is returned for any slot ids and callbacks until
            // ResetCache clears it.
            if (_allMineModel != null)
            {
                return _allMineModel;
            }

            // The check runs each time the factory is invoked, so no counter control is created
            // while the jackpot assets are not yet downloaded.
            System.Func<IJackpotLobbyCounterControl> jackpotDescriptionFactory = () =>
                _remoteAssetsCommander.IsDownloaded(RemoteAssetsType.Jackpot)
                    ? _uiFactory.CreateAndInitialize<AllMineSharedJackpotCounterControl>()
                    : null;

            var model = new InlineJackpotRoomModel(
                GetBigIconModel(slot1Id, openSlot, gameLongTap), GetBigIconModel(slot2Id, openSlot, gameLongTap),
                jackpotDescriptionFactory);
            return _allMineModel = model;
        }

        public LobbyItemModel GetXmas3RoomModel(int slot1Id, int slot2Id, System.Action<ILobbyIconUiControl, int, GameIconLocation> openSlot, 
            System.Action<int, GameIconLocation> gameLongTap)
        {
            // Unlike AllMine, the Xmas3 model is built again on every call and replaces the stored
            // one.
            System.Func<IJackpotLobbyCounterControl> jackpotDescriptionFactory = () =>
                _remoteAssetsCommander.IsDownloaded(RemoteAssetsType.Jackpot)
                    ? _uiFactory.CreateAndInitialize<Xmas3SharedJackpotCounterControl>()
                    : null;

            var model = new InlineJackpotRoomModel(
                GetBigIconModel(slot1Id, openSlot, gameLongTap), GetBigIconModel(slot2Id, openSlot, gameLongTap),
                jackpotDescriptionFactory);
            return _xmas3Model = model;
        }

        public LobbyItemModel GetXmas4RoomModel(int slot1Id, int slot2Id, System.Action<ILobbyIconUiControl, int, GameIconLocation> openSlot,
            System.Action<int, GameIconLocation> gameLongTap)
        {
            // Depends on the progress assets instead of the jackpot assets, and yields a progress
            // counter.
            System.Func<IProgressLobbyCounterControl> progressDescriptionFactory = () =>
                _remoteAssetsCommander.IsDownloaded(RemoteAssetsType.Progress)
                    ? _uiFactory.CreateAndInitialize<Xmas4SharedProgressCounterControl>()
                    : null;

            // Both icons use the Xmas4 overlay controller, but their slot models come from the
            // shared big cache.
            var model = new InlineProgressRoomModel(
                GetXmas4BigIconModel(slot1Id, openSlot, gameLongTap), 
                GetXmas4BigIconModel(slot2Id, openSlot, gameLongTap),
                progressDescriptionFactory);
            return _xmas4Model = model;
        }

        private Task<FeatureLobbyButtonWithImageItem> GetInlineGameButton(long id)
        {
            return _uiFactory.CreateAndInitializeAsync<FeatureLobbyButtonWithImageItem>();
        }

        /// <summary>
        /// Each model is deinitialized before the caches are emptied; later requests then build new
        /// slot models with the callbacks passed at that time.
        /// </summary>
        public void ResetCache()
        {
            DeinitializeModels(_regularSlotModels.Values);
            DeinitializeModels(_bigSlotModels.Values);
            _regularSlotModels.Clear();
            _bigSlotModels.Clear();
            _xmas3Model = null;
            _allMineModel = null;
        }

        private void DeinitializeModels(IEnumerable<SlotModel> models)
        {
            foreach(var model in models)
            {
                model.Deinitialize();
            }
        }
    }
}
