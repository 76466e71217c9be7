/*
 * Top-level palace state: the current chapter, the current and maximum available room numbers, the
 * upcoming chapters, the room configurations, and per-room lists of items for sale. Each list
 * stays null until it is assigned.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Palace
{
    public class PalaceConfigurationDTO
    {
        public PalaceChapterDataDTO CurrentChapter { get; set; }
        public int CurrentRoom { get; set; }
        public int MaxAvailableRoom { get; set; }
        public List<PalaceNextChapterDTO> NextChapters { get; set; }
        public List<PalaceSectionConfigurationDTO> Rooms { get; set; }
        public List<PalaceRoomItemsForSaleDTO> RoomsBuildOptions { get; set; }
    }
}
