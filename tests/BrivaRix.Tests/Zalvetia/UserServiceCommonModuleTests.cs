/*
 * Resolves the user service from an Autofac container built around UserServiceCommonModule and
 * runs it against a loopback HTTP server. It checks login, user info, the registration request and
 * that the session is written to persistent storage. The module gets its base URL before
 * registration. The test supplies the pieces it registers next to the module: storage in a fresh
 * temp directory, a fixed device context, a login tracking strategy, standalone registration and a
 * retry policy. ClientInfo is filled in before the facade is resolved and used.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using BrivaRix.Tests.ClientLibraries;
using BrivaRix.Tests.UserService;
using ClientLibraries.Common.PersistentStorage;
using Melretix.Api.Http;
using Telrania.Serialization;
using UserService;
using UserService.Authentication;
using UserService.Authentication.Windows;
using UserService.InstallationTracking;
using UserService.Registration;
using UserService.Registration.Standalone;
using UserService.Registration.Standalone.Windows;
using Xunit;
using ZALVETIA.Common.BootstrapperModules;

namespace BrivaRix.Tests.Zalvetia
{
    public class UserServiceCommonModuleTests
    {
        [Fact]
        public async Task TheModuleWiresTheUserServiceOnTheBaseUrlAndKeepsTheSession()
        {
            // The server is disposed at the end of the test.
            using var server = new LoopbackServer(UserServiceRig.Default);
            var storage = Directory.CreateTempSubdirectory().FullName;
            var module = new UserServiceCommonModule();
            module.SetBaseUrl(server.Url);

            var builder = new ContainerBuilder();
            builder.RegisterModule(module);
            builder.RegisterInstance<IPersistentStorage>(new NetFrameworkPersistentStorage(storage, new JsonDtoFormatter()));
            // Supplies fixed identifiers for the Windows authentication context.
            builder.RegisterInstance<IAuthenticationContextProvider<IWindowsAuthenticationContext>>(new Device());
            builder.RegisterType<TrackWindowsLogin>().As<ITrackLoginStrategy>();
            builder.RegisterModule(new StandaloneRegistrationModule<WindowsUserRegistrationStrategy, WindowsDeleteAccountStrategy>());
            builder.RegisterInstance<IRetryPolicy>(new ProgressiveDelayRetryPolicy(1, 1));
            using var container = builder.Build();

            // ClientInfo is resolved as a concrete type; the later IClientInfo check shows that
            // both resolve to this one instance, so the values set here are the ones the service
            // reads.
            var clientInfo = container.Resolve<ClientInfo>();
            clientInfo.ClientVersion = "1.0";
            clientInfo.ClientLanguage = "en";
            clientInfo.ContainerType = "native";
            clientInfo.PlatformType = "windows";
            clientInfo.MarketType = "store";
            clientInfo.Link = new DeepLink { Url = "app://start", Type = "direct" };
            var facade = container.Resolve<IUserServiceFacade>();

            // Login with the standalone authenticator must succeed against the loopback server,
            // and the check below shows it goes through the Windows registration path.
            Assert.True(await facade.Login(new StandaloneUserAuthenticator("win-free"), CancellationToken.None));
            Assert.Same(clientInfo, container.Resolve<IClientInfo>());
            Assert.Equal("u-1", (await facade.GetUserInfoAsync(CancellationToken.None)).userId);
            Assert.Contains(server.Requests, r => r.PathAndQuery.EndsWith("/registration/windows"));
            // The authorization context lands in a file named by the module's storage key inside
            // the temp directory.
            Assert.True(File.Exists(Path.Combine(storage, UserServiceCommonModule.AuthorizationContextStorageKey)));
        }

        /// <summary>
        /// Returns a new context on every call, always with the same fixed ids.
        /// </summary>
        private sealed class Device : IAuthenticationContextProvider<IWindowsAuthenticationContext>
        {
            public Task<IWindowsAuthenticationContext> GetAuthenticationContext() =>
                Task.FromResult<IWindowsAuthenticationContext>(new WindowsAuthenticationContext { Guid = "g", Udid = "u-1", IdForAdvertiser = "ad" });
        }
    }
}
