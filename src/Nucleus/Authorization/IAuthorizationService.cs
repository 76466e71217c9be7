using System.Threading;
using System.Threading.Tasks;
using Nucleus.Dto;
using Nucleus.Endpoint;

namespace Nucleus.Authorization
{
    /// <summary>
    /// Authorization contract; both calls return a new endpoint rather than changing the one passed
    /// in, since endpoints are immutable.
    /// </summary>
    public interface IAuthorizationService
    {
        /// <summary>
        /// Transport settings in effect for this service.
        /// </summary>
        TransportSettings[] TransportsSettings { get; }
               
        /// <summary>
        /// Авторизовать клиента в соответствии с переданными настройками эндпоинта.
        /// </summary>
        /// <param name="endpoint">Эндпоинт соединения.</param>
        /// <param name="cancellationToken">Токен отмены.</param>
        Task<IConnectionEndpoint> Authorize(IConnectionEndpoint endpoint, CancellationToken cancellationToken);
        
        /// <summary>
        /// Отправляет запрос HEAD на сервер для продления сессии
        /// </summary>
        /// <param name="endpoint">Эндпоинт</param>
        /// <param name="cancellationToken">Токен отмены.</param>
        /// <returns></returns>
        Task<IConnectionEndpoint> ProlongSession(IConnectionEndpoint endpoint, CancellationToken cancellationToken);
    }
}
