/*
 * Describes one transfer: a long PayValue with its source and destination positions.
 */
namespace Slots.Common.API.Model.Machine.Features
{
    public class TransferIconsMessage
    {
        public int DestinationPosition { get; set; }
        public long PayValue { get; set; }
        public int SourcePosition { get; set; }
    }
}
