/*
 * Configures how one item appears: its ItemId, a PalacePositionDTO placement, and two icon image
 * URL strings.
 */
namespace Slots.Common.API.Model.Palace
{
    public class PalaceRoomItemViewConfigurationDTO
    {
        public int ItemId { get; set; }
        public PalacePositionDTO Position { get; set; }
        public string PPItemIconUrl { get; set; }
        public string RoomItemIconUrl { get; set; }
    }
}
