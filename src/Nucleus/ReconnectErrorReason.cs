namespace Nucleus
{
    /// <summary>
    /// Why a reconnect failed; passed to the observer together with the reconnect reason.
    /// </summary>
    public enum ReconnectErrorReason
    {
        /// <summary>
        /// Возникла неизвестная ошибка.
        /// </summary>
        Unknown,
        
        /// <summary>
        /// Ошибка установления сессии.
        /// </summary>
        SessionError,
        
        /// <summary>
        /// Нет сетевого соединения.
        /// </summary>
        NoNetworkConnection,
        
        /// <summary>
        /// Не удалось возобновить сессию.
        /// </summary>
        NotResumed,
        
        /// <summary>
        /// Операция была отменена.
        /// </summary>
        Canceled,
        
        /// <summary>
        /// Клиент был освобожден.
        /// </summary>
        Disposed
    }
}
