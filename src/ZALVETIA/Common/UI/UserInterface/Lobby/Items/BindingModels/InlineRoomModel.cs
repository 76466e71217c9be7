/*
 * Base lobby item for a row of two BigIconModel slots, both fixed at construction; the jackpot and
 * progress rooms extend it with a feed.
 */
namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels
{
	public class InlineRoomModel : LobbyItemModel
	{
		public BigIconModel Slot1 { get; }
		public BigIconModel Slot2 { get; }

		public InlineRoomModel(BigIconModel slot1, BigIconModel slot2)
		{
			Slot1 = slot1;
			Slot2 = slot2;
		}
	}
}
