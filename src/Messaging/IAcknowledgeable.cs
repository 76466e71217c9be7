/*
 * Describes a message that can be acknowledged by one asynchronous attempt.
 */
using System.Threading.Tasks;

namespace Messaging
{
    public interface IAcknowledgeable
    {
        Task TryAcknowledgeOnce();
    }
}
