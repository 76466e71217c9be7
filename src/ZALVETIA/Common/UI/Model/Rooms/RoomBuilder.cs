/*
 * IRoomBuilder builds, loads and unloads one room and exposes its scroll area. RoomBuilder is a
 * struct that ties a room's id, type and name to its builder.
 */
using System;
using System.Threading.Tasks;
using Monosyne.Ext.Layouts.V3;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.API.Model.LobbyService.Games;
using Slots.Common.API.Model.Rooms;
using ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels;
using XLog;
using Slots.Common.API.Model;
using ZALVETIA.Common.UserInterface.GameIconFactory;
using Slots.Common.Screen;
using ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems;

namespace ZALVETIA.Common.UI.Model.Rooms
{
	public interface IRoomBuilder : IDisposable
	{
		Task BuildRoom(int roomId, LobbyIconModelFactoryDecorator lobbyIconModelFactory);
		/// <summary>
		/// Takes the room being left and a flag for whether transitions are used.
		/// </summary>
		void LoadRoom(RoomName fromRoom, bool usingTransitions);
		void UnLoadRoom();
		ScrollAreaNode RoomScroll { get; }
	}

	/// <summary>
	/// As a struct with public fields, a RoomBuilder is copied when assigned or passed, so changing
	/// Id, Type or Name on a copy leaves the original as it was. The Builder field is an interface
	/// reference, so all copies share the same builder object.
	/// </summary>
	public struct RoomBuilder
	{
		public int Id;
		public RoomType Type;
		public IRoomBuilder Builder;
		public RoomName Name;
	}
}
