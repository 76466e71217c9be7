/*
 * Holds one decoded long-polling frame: Payload is set for binary frames, Reason for close frames.
 */
namespace Nucleus.Transports
{
    internal class PayloadFrame
    {
        public PayloadFrameType FrameType;
        public byte[] Payload;
        public string Reason;
    }
}
