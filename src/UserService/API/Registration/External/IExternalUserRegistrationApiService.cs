namespace UserService.API.Registration.External
{
    using System.Threading.Tasks;
    using System.Threading;

    /// <summary>
    /// Provides method to call api from external services
    /// </summary>
    public interface IExternalUserRegistrationApiService
    {
        /// <summary>
        /// Links an account to the identity held under externalId in an outside service.
        /// </summary>
        Task ConnectAsync(string externalId, CancellationToken cancellationToken);
    }
}
