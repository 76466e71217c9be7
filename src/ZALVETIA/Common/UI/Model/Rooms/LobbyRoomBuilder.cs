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
using ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems;

namespace ZALVETIA.Common.UI.Model.Rooms
{
    /// <summary>
    /// A room of the lobby: a scroll area in the room's content holder with an icon for each of the room's
    /// games, two machines to a column; loading it shows the room's view and its scroll area.
    /// </summary>
    public class LobbyRoomBuilder : IRoomBuilder
    {
        private readonly ContainerNode _contentHolder;
        private readonly Action _showView;
        private readonly Func<IEnumerable<GameSubType>> _games;
        private readonly IUiControlFactory _uiControlFactory;
        private readonly DynamicIconManager _dynamicIconManager;

        public LobbyRoomBuilder(Game game, ContainerNode contentHolder, Action showView, Func<IEnumerable<GameSubType>> games,
            IUiControlFactory uiControlFactory, DynamicIconManager dynamicIconManager)
        {
            _contentHolder = contentHolder;
            _showView = showView;
            _games = games;
            _uiControlFactory = uiControlFactory;
            _dynamicIconManager = dynamicIconManager;
            RoomScroll = new ScrollAreaNode(game) { Visible = false };
            _contentHolder.Add(RoomScroll);
        }

        public ScrollAreaNode RoomScroll { get; }

        public Task BuildRoom(int roomId, LobbyIconModelFactoryDecorator lobbyIconModelFactory)
        {
            var ids = _games().Where(g => g.roomId == roomId).Select(g => g.gameSubTypeId).ToList();
            for (var i = 0; i < ids.Count; i += 2)
            {
                var model = lobbyIconModelFactory.GetIconModel(ids[i], i + 1 < ids.Count ? ids[i + 1] : 0);
                foreach (var machine in new[] { model.Machine1, model.Machine2 }.Where(m => m.MachineId != 0))
                {
                    var icon = _uiControlFactory.CreateAndInitialize<LobbyIconDownloadingUiControl>();
                    icon.SetData(machine);
                    RoomScroll.AddContent(icon);
                    _dynamicIconManager.QueueIcon(icon);
                }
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
            _contentHolder.Remove(RoomScroll);
            RoomScroll.Dispose();
        }
    }
}
