/*
 * Message exchange layer started with a connection id: it sends messages and raises events for
 * received messages, delivered ids, protocol errors, and heartbeat loss or recovery.
 * TriggerReceiveHeartbeat lets a caller feed in a received heartbeat.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Nucleus.Protocols
{
    /// <summary>
    /// Представляет интерфейс протокола обмена сообщениями.
    /// 
    /// @param <TMessage> Тип сообщения.
    /// </summary>
    public interface IProtocol<TMessage>
    {
       event Func<TMessage, Task> Received;
       event Action<string> Delivered;
       event Action<string> ErrorOccurred;
       event Action HeartbeatLost;
       event Action HeartbeatRestored;

        Task Start(string connectionId);
        Task Send(TMessage message, CancellationToken cancellationToken);
        Task Stop(bool graceful);
        
        void TriggerReceiveHeartbeat();
    }
}
