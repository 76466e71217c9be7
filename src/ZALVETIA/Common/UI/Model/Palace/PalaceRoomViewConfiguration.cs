/*
 * Assembles a room's view model from its DTO: the sheet, one view item per item entry, and a
 * single hero.
 */
using System.Collections.Generic;
using System.Linq;
using Slots.Common.API.Model.Palace;

namespace ZALVETIA.Common.UI.Model.Palace
{
    public class PalaceRoomViewConfiguration
    {
        public PalaceRoomSheetConfiguration Sheet { get; set; }
        public IList<PalaceLevelItemViewConfiguration> Items { get; set; }
        /// <summary>
        /// Hero has no setter, so it is fixed once the constructor runs.
        /// </summary>
        public PalaceRoomHeroViewConfiguration Hero { get; }

        public PalaceRoomViewConfiguration(PalaceRoomViewConfigurationDTO dto)
        {
            Sheet = new PalaceRoomSheetConfiguration(dto.Sheet);
            Items = dto.Items.Select(x => new PalaceLevelItemViewConfiguration(x)).ToList();
            // Only the first element of Heroes is used; an empty Heroes collection makes this
            // index throw.
            Hero = new PalaceRoomHeroViewConfiguration(dto.Heroes[0]);
        }
    }
}
