/*
 * Holds the flat values for one regular palace item: ids for item, group, room and payment page,
 * two asset URLs, a position with layer, a star price and a leaves amount.
 */
using Slots.Common.API.Model.Palace;

namespace ZALVETIA.Common.UI.Model.Palace
{
    public class PalaceRegularItemInfo
    {
        /// <summary>
        /// The setter is internal, so only code in the same assembly can assign ItemType.
        /// </summary>
        public PalaceRoomItemType ItemType { get; internal set; }

        public int PaymentPageId { get; set; }
        public int ItemId { get; set; }
        public long GroupId { get; set; }
        public int RoomId { get; set; }
        public string RoomAssetAssetUrl { get; set; }
        public string PaymentPageAssetUrl { get; set; }
        public int PositionX { get; set; }
        public int PositionY { get; set; }
        public int LayerNumber { get; set; }
        public double StarsPrice { get; set; }
        public long LeavesAmount { get; set; }
        public long PaymentPageAttributeId { get; set; }
    }
}
