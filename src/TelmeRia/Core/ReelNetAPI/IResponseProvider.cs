/*
 * Exposes a current and a previous value of a reference type.
 */
namespace TelmeRia.Core.ReelNetAPI
{
    public interface IResponseProvider<T> where T : class
    {
        T Current { get; }

        T Previous { get; }
    }
}
