/*
 * Registers and returns providers keyed by input and output types, and can clear them all.
 */
namespace TelmeRia.Core.ReelNetAPI
{
    public interface IProviderFactory
    {
        void Register<TIn, TOut>(IProvider<TIn, TOut> provider);
        IProvider<Tin, Tout> GetProvider<Tin, Tout>();
        void Clear();
    }
}
