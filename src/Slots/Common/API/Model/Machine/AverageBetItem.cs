/*
 * Wraps a single average bet value held as a double.
 */
namespace Slots.Common.API.Model.Machine
{
    public class AverageBetItem
    {
        public double AverageBet { get; set; }
    }
}
