namespace TelmeRia.Core.ReelNetAPI
{
    /// <summary>
    /// What every response converter is, whatever its type pair: the provider factory keeps them
    /// all in one map under this type.
    /// </summary>
    public interface IProvider
    {
    }
}
