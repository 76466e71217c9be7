namespace Core.Network
{
    /// <summary>
    /// Keeps the process's HTTP proxy in line with the device's.
    /// </summary>
    public interface IProxyConfigurator
    {
    }
}
