/*
 * Flattens a room item view DTO into an item id, two icon URLs, and a position with its layer.
 */
using Slots.Common.API.Model.Palace;

namespace ZALVETIA.Common.UI.Model.Palace
{
    public class PalaceLevelItemViewConfiguration
    {
        public int Id { get; set; }
        public string RoomAssetAssetUrl { get; set; }
        public string PaymentPageAssetUrl { get; set; }
        public int PositionX { get; set; }
        public int PositionY { get; set; }
        public int LayerNumber { get; set; }

        public PalaceLevelItemViewConfiguration(PalaceRoomItemViewConfigurationDTO dataDto)
        {
            Id = dataDto.ItemId;
            // RoomItemIconUrl feeds the room asset URL and PPItemIconUrl feeds the payment page
            // URL.
            RoomAssetAssetUrl = dataDto.RoomItemIconUrl;
            PaymentPageAssetUrl = dataDto.PPItemIconUrl;
            // All three position values are read through dataDto.Position, so that nested object
            // must be present.
            PositionX = dataDto.Position.X;
            PositionY = dataDto.Position.Y;
            LayerNumber = dataDto.Position.Layer;
        }
    }
}
