/*
 * Describes a progressive checkpoint; value is a string rather than a number, so callers must
 * parse it if they need arithmetic.
 */
namespace Slots.Common.API.Model.Machine
{
    public class ProgressiveCheckpoint
    {
        public double averageBet { get; set; }
        public string value { get; set; }
        public string winType { get; set; }
        public int coordinate { get; set; }
        public int id { get; set; }
    }
}
