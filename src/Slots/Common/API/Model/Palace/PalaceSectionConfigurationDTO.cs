/*
 * Configures one palace section: its id and chapter number, whether it is the last room in its
 * chapter, its state, and lists of room items and trophy items. PalaceSectionState has no members,
 * so State carries no data.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Palace
{
    public class PalaceSectionConfigurationDTO
    {
        public int ChapterNumber { get; set; }
        public int Id { get; set; }
        public List<PalaceRoomItemDataDTO> Items { get; set; }
        public bool LastRoomInChapter { get; set; }
        public PalaceSectionState State { get; set; }
        public List<PalaceTrophyItemDataDTO> TrophyItems { get; set; }
    }
}
