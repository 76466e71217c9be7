/*
 * Lists the STOMP protocol versions, with Unknown as the default value.
 */
namespace Messaging.Stomp
{
    public enum StompVersion
    {
        Unknown,
        Version_1_0,
        Version_1_1,
        Version_1_2
    }
}
