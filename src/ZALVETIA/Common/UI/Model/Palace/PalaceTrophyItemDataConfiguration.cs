/*
 * Copies a trophy item's id and position value from its DTO; PalaceSectionConfiguration builds one
 * per trophy item in a room.
 */
using Slots.Common.API.Model.Palace;

namespace ZALVETIA.Common.UI.Model.Palace
{
    public class PalaceTrophyItemDataConfiguration
    {
        /// <summary>Scapes item identifier</summary>
        public int Id { get; set; }
        public int Position { get; set; }
        public PalaceTrophyItemDataConfiguration(PalaceTrophyItemDataDTO dataDto)
        {
            Id = dataDto.Id;
            Position = dataDto.Position;

        }
    }
}
