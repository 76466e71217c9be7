using Autofac.Core;

namespace ZALVETIA.Common.BootstrapperModules
{
    /// <summary>
    /// The platform's user-service registrations; the API server URL is given before the module
    /// is registered.
    /// </summary>
    public interface IUserServiceModule : IModule
    {
        void SetBaseUrl(string baseUrl);
    }
}
