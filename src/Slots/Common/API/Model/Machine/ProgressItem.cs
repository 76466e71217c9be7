/*
 * Holds a progress entry's id, progressId, value and featureBet, all as integers.
 */
namespace Slots.Common.API.Model.Machine
{
    public class ProgressItem
    {
        public int id { get; set; }
        public int progressId { get; set; }
        public int value { get; set; }
        public int featureBet { get; set; }
    }
}
