using System.Threading.Channels;
using Nucleus.Transports;

namespace Nucleus.Protocols
{
    /// <summary>
    /// Фабрика протокола FOWP.
    /// </summary>
    /// <typeparam name="TMessage">Тип сообщения.</typeparam>
    /// <typeparam name="TRequest">Тип запроса.</typeparam>
    public interface IProtocolFactory<TMessage, in TRequest>
    {
        /// <summary>
        /// Creates a protocol bound to the given byte channel and request.
        /// </summary>
        IProtocol<TMessage> Create(ChannelConnection<byte[], Job<byte[]>> channel, TRequest request);
    }
}
