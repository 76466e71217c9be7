/*
 * Configures a room's view: the sheet with its background and size, plus lists of hero and item
 * view entries.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Palace
{
    public class PalaceRoomViewConfigurationDTO
    {
        public List<PalaceRoomHeroViewConfigurationDTO> Heroes { get; set; }
        public List<PalaceRoomItemViewConfigurationDTO> Items { get; set; }
        public PalaceRoomSheetConfigurationDTO Sheet { get; set; }
    }
}
