/*
 * Copies a box benefit's id, numeric type, minimum value and empty flag from its DTO, where the
 * DTO's Id feeds BoxId.
 */
using Slots.Common.API.Model.Palace;

namespace ZALVETIA.Common.UI.Model.Palace
{
    public class ScapesBoxBenefitConfiguration
    {
        public int BoxId { get; set; }
        public int Type { get; set; }
        public int MinValue  { get; set; }
        public bool Empty { get; set; }

        public ScapesBoxBenefitConfiguration(ScapesBoxBenefitDto dto)
        {
            BoxId = dto.Id;
            Type = dto.Type;
            MinValue = dto.MinValue;
            Empty = dto.Empty;
        }
    }
}
