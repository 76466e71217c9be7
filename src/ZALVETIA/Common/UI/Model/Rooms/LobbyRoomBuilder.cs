/*
 * Builds a room's machine rows into a scroll area that is created hidden in the content holder,
 * putting the room's game ids two per holder. Each icon is queued with the dynamic icon manager,
 * and the scroll's visibility is toggled on load and unload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.API.Model.LobbyService.Games;
using Slots.Common.API.Model.Rooms;
using Slots.Common.Screen;
using ZALVETIA.Common.UI.UserInterface.Lobby.Items.HighLimitRoom;
using ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems;
using ZALVETIA.Common.UserInterface.Lobby.Items;

namespace ZALVETIA.Common.UI.Model.Rooms
{
    /// <summary>
    /// A room of the lobby: a scroll area in the room's content holder with a machine holder for each two of the
    /// room's games (the last one's second machine none, id 0), bound to their icon model; in the high limit room
    /// each machine holder stands in the room's own holder. Loading the room shows its view and its scroll area.
    /// </summary>
    public class LobbyRoomBuilder : IRoomBuilder
    {
        private readonly ContainerNode _contentHolder;
        private readonly RoomType _type;
        private readonly Action _showView;
        private readonly Func<IEnumerable<GameSubType>> _games;
        private readonly IUiControlFactory _uiControlFactory;
        private readonly DynamicIconManager _dynamicIconManager;

        public LobbyRoomBuilder(Game game, RoomType type, ContainerNode contentHolder, Action showView, Func<IEnumerable<GameSubType>> games,
            IUiControlFactory uiControlFactory, DynamicIconManager dynamicIconManager)
        {
            _type = type;
            _contentHolder = contentHolder;
            _showView = showView;
            _games = games;
            _uiControlFactory = uiControlFactory;
            _dynamicIconManager = dynamicIconManager;
            // The scroll area joins the content holder at construction, hidden until LoadRoom, so
            // it exists before BuildRoom fills it.
            RoomScroll = new ScrollAreaNode(game) { Visible = false };
            _contentHolder.Add(RoomScroll);
        }

        public ScrollAreaNode RoomScroll { get; }

        public Task BuildRoom(int roomId, LobbyIconModelFactoryDecorator lobbyIconModelFactory)
        {
            // _games is called at each build, so it reads the current game list. Only games of
            // this room count, in the list's order.
            var ids = _games().Where(g => g.roomId == roomId).Select(g => g.gameSubTypeId).ToList();
            for (var i = 0; i < ids.Count; i += 2)
            {
                var holder = _uiControlFactory.CreateAndInitialize<LobbyMachineHolderUiControl>();
                holder.Icon1 = _uiControlFactory.CreateAndInitialize<LobbyIconDownloadingUiControl>();
                holder.Icon2 = _uiControlFactory.CreateAndInitialize<LobbyIconDownloadingUiControl>();
                // Ids pair up two per holder, and with an odd count the last holder gets 0 as its
                // second id: ids 11, 12, 13 give holders (11, 12) and (13, 0). An empty room adds
                // no holder.
                holder.SetData(lobbyIconModelFactory.GetIconModel(ids[i], i + 1 < ids.Count ? ids[i + 1] : 0));
                AbstractNode item = holder;
                // For the high limit room the machine holder is wrapped in the room's own control,
                // and the scroll area receives the wrapper.
                if (_type == RoomType.HighLimit)
                {
                    var roomHolder = _uiControlFactory.CreateAndInitialize<HighLimitRoomMachineHolderUiControl>();
                    roomHolder.MachineHolder.AddChild(holder);
                    item = roomHolder;
                }
                RoomScroll.AddContent(item);
                // Icons are queued only after their holder has its data and sits in the scroll
                // area.
                foreach (var icon in holder.Icons) _dynamicIconManager.QueueIcon(icon);
            }
            return Task.CompletedTask;
        }

        public void LoadRoom(RoomName fromRoom, bool usingTransitions)
        {
            _showView();
            RoomScroll.Visible = true;
        }

        public void UnLoadRoom()
        {
            RoomScroll.Visible = false;
        }

        public void Dispose()
        {
            // Removes the scroll area from the content holder before disposing it, undoing what
            // the constructor added.
            _contentHolder.Remove(RoomScroll);
            RoomScroll.Dispose();
        }
    }
}
