/*
 * Payload transfer modes; numbering starts at 1, so default 0 names neither.
 */
namespace Nucleus.Transports
{
    public enum TransferMode
    {
        Binary = 1,
        Text = 2,
    }
}
