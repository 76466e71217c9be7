/*
 * Inline room item that pairs two BigIconModel slots with a jackpot feed, owning its own
 * JackpotModel and a factory for counter controls.
 */
namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels
{
	using System;
	using ZALVETIA.Common.UI.Model.Jackpot;
	using ZALVETIA.Common.UI.UserInterface.Jackpot;
	using ZALVETIA.Common.UI.UserInterface.Lobby.Items.LobbyInlineMachines;
	using Monosyne.Scene.V3;

	public class InlineJackpotRoomModel : InlineRoomModel
	{
		/// <summary>
		/// Set once in the constructor; the view calls it to build a counter control on demand.
		/// </summary>
		public readonly Func<IJackpotLobbyCounterControl> ControlFactory;
		/// <summary>
		/// Each room model creates its own JackpotModel when it is constructed, so rows never share
		/// a feed.
		/// </summary>
		public JackpotModel JackpotModel { get; } = new JackpotModel();

		public InlineJackpotRoomModel(BigIconModel slot1, BigIconModel slot2, Func<IJackpotLobbyCounterControl> controlFactory) : base(slot1, slot2)
		{
			ControlFactory = controlFactory;
		}
	}
}
