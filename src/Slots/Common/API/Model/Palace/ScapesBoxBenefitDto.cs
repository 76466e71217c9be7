/*
 * Holds one box benefit: its id, integer Type and MinValue, and an Empty flag.
 */
namespace Slots.Common.API.Model.Palace
{
    public class ScapesBoxBenefitDto
    {
        public bool Empty { get; set; }
        public int Id { get; set; }
        public int MinValue { get; set; }
        public int Type { get; set; }
    }
}
