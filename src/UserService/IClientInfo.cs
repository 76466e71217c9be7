/*
 * Read-only description of the running client: version, deep link, language, container, platform,
 * market and identifier values.
 */
namespace UserService
{
    public interface IClientInfo
    {
        string ClientVersion { get; }
        DeepLink Link { get; }
        string ClientLanguage { get; }
        string ContainerType { get; }
        string PlatformType { get; }
        string MarketType { get; }
        string AppsflyerId { get; }
        string MacAddress { get; }
    }
}
