/*
 * A provider to StartGameResponse; the new ConvertObject has the inherited signature, so one
 * method implements both.
 */
namespace TelmeRia.Core.ReelNetAPI
{
    public interface IStartGameProvider<T> : IProvider<T, StartGameResponse>, IProvider
    {
        new StartGameResponse ConvertObject(T obj);
    }
}
