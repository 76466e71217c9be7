using System.Threading.Tasks;

namespace Messaging.Stomp
{
    public interface IStompAcknowledger
    {
        /// <summary>
        /// True when the message counts as acknowledged.
        /// </summary>
        Task<bool> TrySendAcknowledgeOnce(StompMessage message);
    }
}
