/*
 * Marks an event argument object that carries an Awaiter.
 */
namespace TelmeRia.Core.EventArgs
{
    public interface IAwaitEvent
    {
        Awaiter Awaiter { get; }
    }
}
