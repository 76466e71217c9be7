using System;
using System.Threading;
using System.Threading.Tasks;
using Nucleus.Endpoint;

namespace Nucleus
{
    /// <summary>
    /// Интерфейс клиента для взаимодействия с сервером.
    /// </summary>
    public interface INucleusClient<TPayload>
    {
        /// <summary>
        /// Raised with a string on connect, matching the string returned by Connect.
        /// </summary>
        event Action<string> Connected;
        event Action ConnectionInterrupted;
        event Action Reconnecting;
        event Action Reconnected;
        event Action GracefullyDisconnected;
        event Action<Exception> ReconnectFailed;
        event Action<Exception> ErrorOccurred;
        event Action HeartbeatLost;
        event Action HeartbeatRestored;
        event Action Disconnected;
        event Action<string> Delivered;
        /// <summary>
        /// Handlers return a task so a received message can be processed asynchronously.
        /// </summary>
        event Func<Message<TPayload>, System.Threading.Tasks.Task> Received;
        bool IsConnected { get; }
        /// <summary>
        /// Session identifier of the current connection; Resume reconnects to this earlier session.
        /// </summary>
        string SessionId { get; }

        /// <summary>
        /// Подключает клиента к серверу.
        /// </summary>
        Task<string> Connect(IConnectionEndpoint endpoint, CancellationToken cancellationToken);
        
        /// <summary>
        /// Отключается от сервера.
        /// </summary>
        Task Disconnect();
        
        /// <summary>
        /// Отправляет сообщение на сервер.
        /// </summary>
        Task Send(Message<TPayload> message, CancellationToken cancellationToken);

        /// <summary>
        /// Ставит клиента на паузу, закрывает соединение с сервером. Последующие вызовы Connect возобновят сессию.
        /// </summary>
        Task Pause();

        /// <summary>
        /// Подключает клиента к предыдущей сессии.
        /// </summary>
        Task Resume();

        /// <summary>
        /// Позволяет выставить флаг сетевого соединения.
        /// </summary>
        void SetNetworkAvailable(bool isNetworkAvailable);
        
        /// <summary>
        /// Позволяет установить прокси-сервер.
        /// </summary>
        void SetProxy(string host, int port);
    }
    
    /// <summary>
    /// Header names shared by messages; acknowledge-id links a confirmation to the message it
    /// confirms.
    /// </summary>
    public static class NucleusKnownHeaders
    {
        public const string MessageId = "message-id";
        public const string Timestamp = "timestamp";
        public const string ContentType = "content-type";
        public const string AcknowledgeId = "acknowledge-id";
    }
}
