/*
 * Copies an item id and its group from a room item data DTO, where the DTO's Group field feeds
 * GroupId.
 */
using Slots.Common.API.Model.Palace;

namespace ZALVETIA.Common.UI.Model.Palace
{
    public class PalaceLevelItemDataConfiguration
    {
        /// <summary>Scapes item identifier</summary>
        public int Id { get; set; }
        public int GroupId { get; set; }
        public PalaceLevelItemDataConfiguration(PalaceRoomItemDataDTO dataDto)
        {
            Id = dataDto.Id;
            GroupId = dataDto.Group;
        }
    }
}
