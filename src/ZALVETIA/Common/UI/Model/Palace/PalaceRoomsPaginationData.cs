/*
 * Wraps one page of room results from a pagination DTO, mapping each result into a
 * PalaceSectionConfiguration list built once at construction.
 */
using System.Collections.Generic;
using System.Linq;
using Slots.Common.API.Model.Palace;

namespace ZALVETIA.Common.UI.Model.Palace
{
    public class PalaceRoomsPaginationData
    {
        public IList<PalaceSectionConfiguration> SectionsConfiguration { get; set; }

        public PalaceRoomsPaginationData(PalaceRoomsPaginationDTO dto)
        {
            SectionsConfiguration = dto.Results.Select(x => new PalaceSectionConfiguration(x)).ToList();
        }
    }
}
