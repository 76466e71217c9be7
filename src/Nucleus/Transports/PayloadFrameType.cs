/*
 * Frame kinds for payloads: close is 0, binary is 1.
 */
namespace Nucleus.Transports
{
    internal enum PayloadFrameType
    {
        Close = 0,
        Binary = 1
    }
}
