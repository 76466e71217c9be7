/*
 * Carries the underlying channel's disconnect data, unchanged, under a STOMP-level type.
 */
namespace Messaging.Stomp
{
    public struct StompDisconnectData<TUnderlyingDisconnectData>
    {
        public readonly TUnderlyingDisconnectData UnderlyingChannelDisconnectData;

        public StompDisconnectData(TUnderlyingDisconnectData underlyingChannelDisconnectData)
        {
            UnderlyingChannelDisconnectData = underlyingChannelDisconnectData;
        }
    }
}
