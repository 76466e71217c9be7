using System;
using Nucleus.Transports;

namespace Nucleus
{
    /// <summary>
    /// Why the client is reconnecting; passed to the connection observer.
    /// </summary>
    public enum ReconnectReason
    {
        /// <summary>
        /// Время ожидания ответа от сервера истекло.
        /// </summary>
        HeartbeatLost,
        
        /// <summary>
        /// Проследовал отказ транспорта от работы.
        /// </summary>
        TransportStopped,
        
        /// <summary>
        /// Потеряна сеть.
        /// </summary>
        NetworkLost,
        
        /// <summary>
        /// Переподключение по сигналу из Pause/Resume.
        /// </summary>
        PauseResume,
        
        /// <summary>
        /// Миграция соединения на другой адрес по сигналу из ответа сервера.
        /// </summary>
        Migration
    }
    
    /// <summary>
    /// Failures reported through the connection observer's error callback rather than as a
    /// reconnect.
    /// </summary>
    public enum ErrorReason
    {
        /// <summary>
        /// Останавливающая сторона легла, и ответ об остановке не пришел.
        /// </summary>
        SenderTerminated,
        
        /// <summary>
        /// Возникла ошибка протокола, другими словами, некорректный пакет от сервера.
        /// </summary>
        ProtocolErrorOccurred,
        
        /// <summary>
        /// Выбранный транспорт не доступен на стороне клиента.
        /// </summary>
        TransportNotAvailable,
    }
    
    /// <summary>
    /// Receives reconnect progress, reconnect failures and interaction errors; message and
    /// exception are optional and may be null.
    /// </summary>
    public interface IConnectionObserver
    {
        /// <summary>
        /// Выполняется повторное подключение.
        /// </summary>
        /// <param name="reason"></param>
        /// <param name="message"></param>
        /// <param name="e"></param>
        void Reconnect(ReconnectReason reason, string message = null, Exception e = null);
        
        /// <summary>
        /// Произошла ошибка при повторном подключении.
        /// </summary>
        /// <param name="reason"></param>
        /// <param name="errorReason"></param>
        /// <param name="message"></param>
        /// <param name="e"></param>
        void ReconnectFailed(ReconnectReason reason, ReconnectErrorReason errorReason, string message = null, Exception e = null);
        
        /// <summary>
        /// Произошла ошибка во взаимодействии.
        /// </summary>
        /// <param name="reason"></param>
        /// <param name="message"></param>
        /// <param name="e"></param>
        void ErrorOccurred(ErrorReason reason, string message = null, Exception e = null);
    }
}
