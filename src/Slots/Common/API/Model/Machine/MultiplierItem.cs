/*
 * Pairs an integer Id with an integer Multiplier.
 */
namespace Slots.Common.API.Model.Machine
{
    public class MultiplierItem
    {
        public int Id { get; set; }
        public int Multiplier { get; set; }
    }
}
