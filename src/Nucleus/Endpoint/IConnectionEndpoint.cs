using System;
using System.Collections.Generic;
using System.Net;
using Nucleus.Dto;

namespace Nucleus.Endpoint
{
    /// <summary>
    /// Описывает эндпоинт подключения на стороне клиента. Реализация является неизменяемой.
    /// </summary>
    public interface IConnectionEndpoint
    {
        /// <summary>
        /// Хост, к которому подключается клиент.
        /// </summary>
        string Host { get; }
        
        /// <summary>
        /// Порт, по которому клиент подключается к серверу.
        /// </summary>
        int Port { get; }
        
        /// <summary>
        /// Нужно ли использовать для подключения шифрование TLS (WSS).
        /// </summary>
        bool Secure { get; }
    
        /// <summary>
        /// Путь в нотации Unix, по которому клиент обращается на сервере.
        /// </summary>
        string Destination { get; }
        
        /// <summary>
        /// Идентификатор сессии. Если не указан, подключение будет запущено в новой сессии.
        /// </summary>
        string SessionId { get; }

        /// <summary>
        /// Токен авторизации.
        /// </summary>
        string AccessToken { get; }

        /// <summary>
        /// Адрес авторизации.
        /// </summary>
        Uri AuthUri { get; }

        /// <summary>
        /// Адрес подключения.
        /// </summary>
        Uri Uri { get; }
        
        /// <summary>
        /// Информация о клиенте.
        /// </summary>
        ClientInfo ClientInfo { get; }
        
        /// <summary>
        /// Дополнительные параметры подключения.
        /// </summary>
        Dictionary<string, string> ExtraParams { get; }

        /// <summary>
        /// Хост прокси-сервера.
        /// </summary>
        string ProxyHost { get; }

        /// <summary>
        /// Порт прокси-сервера.
        /// </summary>
        int ProxyPort { get; }

        /// <summary>
        /// Определяет использует ли эндпоинт прокси-сервер.
        /// </summary>
        bool HasProxy { get; }
        
        /// <summary>
        /// Прокси-сервер.
        /// </summary>
        IWebProxy Proxy { get; }
        
        /// <summary>
        /// Устанавливает идентификатор сессии.
        /// </summary>
        /// <param name="sessionId">Идентификатор сессии.</param>
        /// <returns>Эндпоинт с переданными параметрами.</returns>
        IConnectionEndpoint WithSession(string sessionId);
        
        /// <summary>
        /// Устанавливает адрес подключения.
        /// </summary>
        /// <param name="address">Адрес подключения.</param>
        /// <param name="sessionId">Идентификатор сессии.</param>
        /// <returns>Эндпоинт с переданными параметрами.</returns>
        IConnectionEndpoint WithAddress(string address, string sessionId);

        /// <summary>
        /// Устанавливает дополнительные параметры подключения.
        /// </summary>
        /// <param name="extraParams">Параметры подключения.</param>
        /// <returns>Эндпоинт с переданными параметрами.</returns>
        IConnectionEndpoint WithExtraParams(Dictionary<string, string> extraParams);
        
        /// <summary>
        /// Устанавливает информацио о клиенте.
        /// </summary>
        /// <param name="clientInfo">Информация о клиенте.</param>
        /// <returns>Эндпоинт с переданными параметрами.</returns>
        IConnectionEndpoint WithClientInfo(ClientInfo clientInfo);
        
        /// <summary>
        /// Устанавливает прокси-сервер.
        /// </summary>
        /// <param name="host">Хост.</param>
        /// <param name="port">Порт.</param>
        /// <returns>Эндпоинт с переданными параметрами.</returns>
        IConnectionEndpoint WithProxy(string host, int port);
    }
}
