/*
 * Converts between two types, either by creating a new output or by mapping onto an existing one.
 */
namespace TelmeRia.Core.ReelNetAPI
{
    public interface IProvider<Tin, Tout> : IProvider
    {
        Tout ConvertObject(Tin obj);
        void Map(Tin source, Tout target);
    }
}
