/*
 * Mutable lobby item data for a button: a click callback that receives the control, and an enabled
 * flag.
 */
namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels
{
	using System;

	public class GoldenRoomButtonModel : LobbyItemModel
	{
		public Action<LobbyGoldenRoomButtonUiControl> OnClick { get; set; }
		public bool GoldenRoomEnabled { get; set; }
		/// <summary>
		/// Overrides the base Role of 0 with 1.
		/// </summary>
		public override int Role => 1;
	}
}
