/*
 * Covers standalone device registration in four parts. The iOS and Windows strategies send their
 * platform identifiers to their own routes. The execution-policy decorator retries only the
 * internal-error reply. Account deletion removes both the device credential on the server and the
 * stored session. The Autofac module supplies the registration facade with platform strategies.
 * Most tests call the registration API against a bare LoopbackServer, while the deletion and
 * module tests borrow UserServiceRig for its server, storage and authorization provider.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using BrivaRix.Tests.ClientLibraries;
using GartaVan;
using Melretix.Api.Http;
using Telrania.Serialization;
using UserService.API.Registration.Standalone;
using UserService.API.Registration.Standalone.Exceptions;
using UserService.Authentication;
using UserService.Authentication.Ios;
using UserService.Authentication.Windows;
using UserService.Authorization;
using UserService.Login.LoginOverRegistration.Registration;
using UserService.Registration;
using UserService.Registration.Standalone;
using UserService.Registration.Standalone.Ios;
using UserService.Registration.Standalone.Windows;
using Xunit;
using static BrivaRix.Tests.UserService.UserServiceRig;

namespace BrivaRix.Tests.UserService
{
    public class StandaloneRegistrationTests
    {
        private static readonly CancellationToken None = CancellationToken.None;

        [Fact]
        public async Task IosAndWindowsDevicesRegisterWithTheirOwnIdentifiers()
        {
            using var server = new LoopbackServer(Default);
            var api = new MobileUserRegistrationServiceApi(server.Url, new HttpService(), new JsonDtoFormatter());
            // Context hands each strategy a fixed authentication context, and the ids set here are
            // what the request bodies must contain.
            var ios = new IosUserRegistrationStrategy(api, new Context<IIosAuthenticationContext>(new IosAuthenticationContext { Guid = "g", IdForVendor = "v-1", IdForAdvertiser = "ad" }));
            var windows = new WindowsUserRegistrationStrategy(api, new Context<IWindowsAuthenticationContext>(new WindowsAuthenticationContext { Guid = "g", Udid = "u-1", IdForAdvertiser = "ad" }));

            var result = await ios.Register(new StandaloneUserAuthenticator("ios-free"), None);
            await windows.Register(new StandaloneUserAuthenticator("win-free"), None);

            // lt-1 and firstRegistration true come from the rig's Default reply to any POST under
            // /registration/.
            Assert.Equal(("lt-1", true), (result.LoginToken, result.IsFirstRegistration));
            // Requests[0] is the iOS call. The expected JSON fixes field order and names, with
            // clientTypeName taken from the authenticator.
            Assert.Equal("{\"clientTypeName\":\"ios-free\",\"guid\":\"g\",\"idForVendor\":\"v-1\",\"idForAdvertiser\":\"ad\"}", server.Requests[0].Body);
            Assert.Equal("/mobile-user-registration-service/registration/windows", server.Requests[1].PathAndQuery);
            Assert.Equal("{\"clientTypeName\":\"win-free\",\"udid\":\"u-1\",\"guid\":\"g\",\"idForAdvertiser\":\"ad\"}", server.Requests[1].Body);
        }

        [Fact]
        public async Task AnInternalServiceErrorIsRetriedButOthersAreNot()
        {
            var calls = 0;
            // The first call gets 500 with code -1, the second succeeds, and the third gets 400
            // with -186005.
            using var server = new LoopbackServer(r => ++calls == 1 ? Error(500, -1) : calls == 2 ? Default(r) : Error(400, -186005));
            var api = new MobileUserRegistrationServiceApi(server.Url, new HttpService(), new JsonDtoFormatter());
            var context = new Context<IWindowsAuthenticationContext>(new WindowsAuthenticationContext { Guid = "g", Udid = "u" });
            var strategy = new StandaloneRegistrationExecutionPolicyDecorator(new WindowsUserRegistrationStrategy(api, context), new ProgressiveDelayRetryPolicy(3, 1));

            // The first Register succeeds only because the 500 was retried into the second call.
            Assert.Equal("lt-1", (await strategy.Register(new StandaloneUserAuthenticator("win"), None)).LoginToken);
            await Assert.ThrowsAsync<CouldNotGenerateDeviceIdException>(() => strategy.Register(new StandaloneUserAuthenticator("win"), None));
            // Three calls in all show that the -186005 refusal was not retried.
            Assert.Equal(3, calls);
        }

        [Fact]
        public async Task DeletingTheAccountRemovesTheDeviceCredentialAndTheStoredSession()
        {
            using var rig = new UserServiceRig();
            await rig.Facade.Login(Device, None);
            // Waiting for tracking means no tracking request is still in flight when the session
            // is deleted below.
            await rig.Tracked.Task;

            // This authenticator's client type differs from the logged-in device's, and deletion
            // is expected to refuse it.
            await Assert.ThrowsAsync<InvalidOperationException>(() => rig.Facade.DeleteAccount(new StandaloneUserAuthenticator("other"), None));
            await rig.Facade.DeleteAccount(Device, None);

            var delete = rig.Last("/secure/registration/android");
            Assert.Equal("DELETE", delete.Method);
            // The guid comes from DeviceGuidProvider and is not fixed, so only the text around it
            // is matched.
            Assert.Contains("clientTypeName=android-free&guid=", delete.PathAndQuery);
            Assert.EndsWith("&androidId=a-1&idForAdvertiser=ad-1", delete.PathAndQuery);
            // Deletion is sent with the current session token.
            Assert.Equal("s-1", delete.Headers["sessionToken"]);
            Assert.False(rig.Authorization.IsLoggedIn());
            // "authorization" is the storage key named by the rig's UserServiceConfig, and it is
            // stored as a file of that name.
            Assert.False(File.Exists(Path.Combine(rig.StorageDirectory, "authorization")));
        }

        [Fact]
        public async Task TheStandaloneModuleGivesTheFacadeThePlatformStrategies()
        {
            using var rig = new UserServiceRig();
            var builder = new ContainerBuilder();
            builder.RegisterType<RegistrationFacade>().As<IRegistrationFacade>().SingleInstance();
            builder.RegisterInstance<IMobileUserRegistrationService>(new MobileUserRegistrationServiceApi(rig.Server.Url, new HttpService(), rig.Formatter));
            builder.RegisterInstance<IAuthenticationContextProvider<IWindowsAuthenticationContext>>(new Context<IWindowsAuthenticationContext>(new WindowsAuthenticationContext { Udid = "u" }));
            builder.RegisterInstance<IAuthorizationContextProvider>(rig.Authorization);
            // The module is expected to register the Windows registration and delete strategies
            // with the facade.
            builder.RegisterModule(new StandaloneRegistrationModule<WindowsUserRegistrationStrategy, WindowsDeleteAccountStrategy>());

            var facade = builder.Build().Resolve<IRegistrationFacade>();

            Assert.Equal("lt-1", (await facade.Register(new StandaloneUserAuthenticator("win"), None)).LoginToken);
            // The rig never logged in, so the only recorded call is the Windows registration.
            Assert.Equal(new[] { "POST /mobile-user-registration-service/registration/windows" }, rig.Calls);
        }

        /// <summary>
        /// Minimal context provider that returns the same context object as an already completed
        /// task.
        /// </summary>
        private sealed class Context<T> : IAuthenticationContextProvider<T> where T : class
        {
            private readonly T _context;
            public Context(T context) => _context = context;
            public Task<T> GetAuthenticationContext() => Task.FromResult(_context);
        }
    }
}
