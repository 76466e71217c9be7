/*
 * Protocol versions, written as "1.0", "1.1" and "1.2" through StompConstants.VersionNames.
 */
namespace Stomp
{
    public enum StompVersion
    {
        Ver10,
        Ver11,
        Ver12
    }
}
