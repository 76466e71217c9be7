/*
 * Contract for a two-way server connection: Start opens it with a ConnectionRequest, Send writes
 * messages and Stop closes it, gracefully or not. Every event passes the connection itself, so one
 * handler can tell several connections apart. MessageReceived returns a Task, so a subscriber can
 * do asynchronous work for each incoming message.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Nucleus.Transports;

namespace Nucleus
{
    /// <summary>
    /// Представляет собой интерфейс синхронного двустороннего соединения с сервером.
    /// </summary>
    /// <typeparam name="TMessage">Тип сообщения.</typeparam>
    public interface IConnection<TMessage>
    {
        event Action<IConnection<TMessage>, string> MessageDelivered;
        event Func<IConnection<TMessage>, TMessage, Task> MessageReceived;
        event Action<IConnection<TMessage>> HeartbeatLost;
        event Action<IConnection<TMessage>> HeartbeatRestored;
        event Action<IConnection<TMessage>, string> ProtocolErrorOccurred;
        event Action<IConnection<TMessage>, TransportException> TransportStopped;
        bool IsConnected { get; }
        string ConnectionId { get; }
        Task Start(ConnectionRequest request, CancellationToken cancellationToken);
        Task Stop(bool graceful);
        Task Send(TMessage message, CancellationToken cancellationToken);
    }
}
