/*
 * Mutable set of client details, such as version, language, container, platform, market, deep link
 * and device identifiers, that login, refresh and tracking requests copy from.
 */
namespace UserService
{
    public class ClientInfo : IClientInfo
    {
        public string ClientVersion { get; set; }
        public DeepLink Link { get; set; }
        public string ClientLanguage { get; set; }
        public string ContainerType { get; set; }
        public string PlatformType { get; set; }
        public string MarketType { get; set; }
        public string AppsflyerId { get; set; }

        public string MacAddress { get; set; }
    }

}
