/*
 * Inline room item that pairs two BigIconModel slots with a progress feed, owning its own
 * ProgressModel and a factory for counter controls.
 */
namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels
{
	using System;
	using ZALVETIA.Common.UI.Model.Progress;
	using ZALVETIA.Common.UI.UserInterface.Lobby.Items.LobbyInlineMachines;
	using ZALVETIA.Common.UI.UserInterface.Progress;
	using Monosyne.Scene.V3;

	public class InlineProgressRoomModel : InlineRoomModel
	{
		/// <summary>
		/// LobbyInline2MachinesProgressHolder calls this in SetData and calls it again on progress
		/// updates while no counter exists.
		/// </summary>
		public readonly Func<IProgressLobbyCounterControl> ControlFactory;
		/// <summary>
		/// Each room model gets a fresh ProgressModel, which starts at ProgressInfo.EmptyProgress.
		/// </summary>
		public ProgressModel ProgressModel { get; } = new ProgressModel();

		public InlineProgressRoomModel(BigIconModel slot1, BigIconModel slot2,  Func<IProgressLobbyCounterControl> controlFactory) : base(slot1, slot2)
		{
			ControlFactory = controlFactory;
		}
	}
}
