/*
 * Wraps one Results list of palace section configurations.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Palace
{
    public class PalaceRoomsPaginationDTO
    {
        public List<PalaceSectionConfigurationDTO> Results { get; set; }
    }
}
