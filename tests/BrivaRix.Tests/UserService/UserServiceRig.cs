/*
 * Wires one AuthorizationContextProvider persisted to the storage directory, and one refresh
 * strategy used both for resuming a stored session and for recovering from 401. It also builds a
 * RegistrationFacade with a strategy per authenticator type, and a login flow that reports
 * tracking results through Tracked. The Default handler answers registration, login, refresh,
 * user-info and evaluation routes with fixed tokens and ids. Tests pass a handler to override
 * chosen routes and a storage directory to act as a restart. Calls and Last read what the server
 * received.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrivaRix.Tests.ClientLibraries;
using ClientLibraries.Common.Logger;
using ClientLibraries.Common.PersistentStorage;
using ClientLibraries.Common.TimeZoneFormatter;
using GartaVan;
using Melretix.Api.Http;
using Telrania.Serialization;
using UserService;
using UserService.API.InstallationTrackingService;
using UserService.API.Login;
using UserService.API.Registration.External;
using UserService.API.Registration.Standalone;
using UserService.Authentication;
using UserService.Authentication.Android;
using UserService.Authorization;
using UserService.Connect;
using UserService.InstallationTracking;
using UserService.Login;
using UserService.Login.LoginOverRegistration;
using UserService.Login.LoginOverRegistration.Registration;
using UserService.Login.RefreshLastSession;
using UserService.Logout;
using UserService.Observers;
using UserService.Registration.Apple;
using UserService.Registration.Apple.HttpClient;
using UserService.Registration.Apple.IdToken;
using UserService.Registration.Facebook;
using UserService.Registration.Facebook.AccessToken;
using UserService.Registration.Facebook.HttpClient;
using UserService.Registration.Facebook.OpenId;
using UserService.Registration.Facebook.SignedRequest;
using UserService.Registration.Standalone;
using UserService.Registration.Standalone.Android;
using static BrivaRix.Tests.ClientLibraries.LoopbackServer;

namespace BrivaRix.Tests.UserService
{
    /// <summary>
    /// The user-service client wired as an Android app wires it, against a loopback server whose replies default to success.
    /// </summary>
    public sealed class UserServiceRig : IDisposable
    {
        /// <summary>
        /// Application name given to the Facebook and Apple configs; it appears in their routes as
        /// /brivarix/.
        /// </summary>
        public const string App = "brivarix";
        /// <summary>
        /// Shared device authenticator; android-free is the client type sent on device registration
        /// and login.
        /// </summary>
        public static readonly StandaloneUserAuthenticator Device = new StandaloneUserAuthenticator("android-free");

        public readonly LoopbackServer Server;
        public readonly string StorageDirectory;
        public readonly JsonDtoFormatter Formatter = new JsonDtoFormatter();
        public readonly AuthorizationContextProvider Authorization;
        public readonly UserServiceFacade Facade;
        /// <summary>
        /// Set to null when installation tracking succeeds, or to its exception when it fails.
        /// TrySetResult keeps only the first outcome, so each rig records one tracking result.
        /// </summary>
        public readonly TaskCompletionSource<Exception> Tracked = new TaskCompletionSource<Exception>();

        public UserServiceRig(Func<Received, Reply> handler = null, string storageDirectory = null)
        {
            Server = new LoopbackServer(handler ?? Default);
            // A fresh temporary directory means there is no stored session. Passing an earlier
            // rig's directory makes this rig start from that rig's saved session.
            StorageDirectory = storageDirectory ?? Directory.CreateTempSubdirectory().FullName;
            var url = Server.Url;
            // Log output is discarded.
            var logger = new LoggerDecorator((level, message) => { });
            var storage = new NetFrameworkPersistentStorage(StorageDirectory, Formatter);
            // "authorization" is the key the session is stored under, and "sessionToken" is the
            // header the tests read the session from.
            var config = new UserServiceConfig("authorization", "device-guid", "sessionToken");
            var timeZone = new StandardTimeZoneFormatter();
            var clientInfo = new ClientInfo { ClientVersion = "1.0", ClientLanguage = "en", ContainerType = "native", PlatformType = "android", MarketType = "google", Link = new DeepLink { Url = "app://start", Type = "direct" } };
            var http = new HttpService();
            var retry = new ProgressiveDelayRetryPolicy(2, 1);

            Authorization = new AuthorizationContextProvider(storage, config, logger);
            var loginService = new LoginServiceApi(url, http, Formatter);
            // The same refresh strategy serves AuthorizationFacade, for refreshing after a 401,
            // and the login flow, for resuming a stored session.
            var refresh = new RefreshLastSessionStrategy(loginService, clientInfo, logger, timeZone, Authorization);
            var authorizationFacade = new AuthorizationFacade(Authorization, refresh);
            // Only the user-info and external-user clients below use this decorator; all other
            // clients get plain http.
            var authorizedHttp = new AuthorizedHttpServiceDecorator(http, authorizationFacade);
            // Two AndroidDevice instances fill the device-info and advertising-id roles.
            var android = new AndroidAuthenticationContextProvider(new DeviceGuidProvider(storage, config, logger), new AndroidDevice(), new AndroidDevice(), logger);

            var registration = new RegistrationFacade();
            var mobile = new MobileUserRegistrationServiceApi(url, http, Formatter);
            // Strategies are keyed by authenticator type. Only standalone and Facebook
            // access-token registration get the retry decorator.
            registration.SetRegistrationStrategy<StandaloneUserAuthenticator>(new StandaloneRegistrationExecutionPolicyDecorator(new AndroidUserRegistrationStrategy(mobile, android), retry));
            // Standalone is the only authenticator given a delete strategy.
            registration.SetDeleteAccountStrategy<StandaloneUserAuthenticator>(new AndroidDeleteAccountStrategy(mobile, android, Authorization));
            var facebook = new FacebookUserRegistrationServiceApi(url, http, Formatter);
            var facebookConfig = new FacebookRegistrationModuleConfig { ApplicationName = App };
            registration.SetRegistrationStrategy<FacebookAccessToken>(new FacebookAccessTokenRegistrationStrategyExecutionPolicyDecorator(new FacebookAccessTokenRegistrationStrategy(facebook, facebookConfig), retry));
            registration.SetConnectStrategy<FacebookAccessToken>(new FacebookAccessTokenConnectStrategy(facebook, authorizationFacade, facebookConfig));
            registration.SetRegistrationStrategy<FacebookOpenIdAuthenticator>(new FacebookOpenIdRegistrationStrategy(facebook, facebookConfig));
            registration.SetConnectStrategy<FacebookOpenIdAuthenticator>(new FacebookOpenIdConnectStrategy(facebook, authorizationFacade, facebookConfig));
            registration.SetRegistrationStrategy<FacebookSignedRequest>(new FacebookSignedRequestRegistrationStrategy(facebook, facebookConfig));
            registration.SetConnectStrategy<FacebookSignedRequest>(new FacebookSignedRequestConnectStrategy(facebook, authorizationFacade, facebookConfig));
            var apple = new AppleUserRegistrationServiceApi(url, http, Formatter);
            var appleConfig = new AppleRegistrationModuleConfig { ApplicationName = App };
            registration.SetRegistrationStrategy<AppleIdToken>(new AppleSignInRegistrationStrategy(apple, appleConfig));
            registration.SetConnectStrategy<AppleIdToken>(new AppleSignInConnectStrategy(apple, authorizationFacade, appleConfig));

            // Tracking reads the same Android context as registration and sends through plain
            // http.
            var tracking = new TrackAndroidLogin(new InstallationTrackingServiceApi(url, http, Formatter), clientInfo, Authorization, android, timeZone);
            // The refresh and login-over-registration strategies each get the same retry policy,
            // and the observer's two callbacks complete Tracked.
            var loginFlow = new DefaultLoginFlow(new RefreshLastSessionExecutionPolicyDecorator(refresh, retry),
                new LoginOverRegistrationExecutionPolicyDecorator(new LoginOverRegistrationStrategy(loginService, registration, clientInfo, logger, timeZone, Authorization), retry),
                tracking, Authorization, new DefaultInstallationTrackingObserver(() => Tracked.TrySetResult(null), e => Tracked.TrySetResult(e)));
            Facade = new UserServiceFacade(Authorization, new UserInfoServiceApi(url, authorizedHttp, Formatter), loginFlow,
                new DefaultConnectFlow(registration, loginFlow, Authorization), new DefaultLogoutFlow(Authorization, registration),
                new ExternalUserRegistrationApiService(url, authorizedHttp, Formatter));
        }

        /// <summary>"METHOD /path" of every request so far, query left out.</summary>
        public string[] Calls
        {
            // Returns a snapshot array taken under a lock on the request list, so callers can
            // slice and index it freely.
            get { lock (Server.Requests) return Server.Requests.Select(r => r.Method + " " + r.PathAndQuery.Split('?')[0]).ToArray(); }
        }

        public Received Last(string path)
        {
            // Returns the latest request whose path, with the query removed, ends with the given
            // suffix. Enumerable.Last throws InvalidOperationException when none matches.
            lock (Server.Requests) return Server.Requests.Last(r => r.PathAndQuery.Split('?')[0].EndsWith(path));
        }

        public static Reply Default(Received r)
        {
            // Rules are checked in order and the first match wins. Any POST under /registration/
            // (Android, Windows, Facebook or Apple) gets login token lt-1, while a DELETE on
            // /secure/registration/android falls through to the empty reply.
            var path = r.PathAndQuery.Split('?')[0];
            if (r.Method == "POST" && path.Contains("/registration/")) return Json("{\"loginToken\":\"lt-1\",\"firstRegistration\":true}");
            if (path.EndsWith("/v2/login")) return Tokens("s-1", "r-1");
            if (path.EndsWith("/v2/refresh")) return Tokens("s-refreshed", "r-2");
            if (path.EndsWith("/me")) return Json("{\"userId\":\"u-1\",\"activeCredentialTypes\":[\"android\"]}");
            if (path.Contains("/evaluation/")) return Json("{\"connectAvailable\":true,\"connectType\":\"Link\"}");
            // Connect, tracking and deletion routes get an empty body.
            return Json("");
        }

        /// <summary>
        /// For example, Error(403, 10102) gives status 403 and incidentId i-10102.
        /// </summary>
        public static Reply Error(int status, int code) => Json($"{{\"code\":{code},\"message\":\"refused\",\"incidentId\":\"i-{code}\"}}", status);

        /// <summary>
        /// Session and refresh tokens go in the body, with a TTL header for each alongside.
        /// </summary>
        private static Reply Tokens(string session, string refresh) => new Reply
        {
            Body = $"{{\"sessionToken\":\"{session}\",\"refreshToken\":\"{refresh}\"}}",
            Headers = { ["X-SessionToken-Ttl"] = "3600", ["X-RefreshToken-Ttl"] = "86400" }
        };

        /// <summary>
        /// Only the server is stopped. The storage directory stays on disk, which the restart tests
        /// rely on.
        /// </summary>
        public void Dispose() => Server.Dispose();

        private sealed class AndroidDevice : IAndroidDeviceInfoProvider, IAdvertisingIdProvider
        {
            public string GetAndroidId() => "a-1";
            /// <summary>
            /// Throwing here lets the login tests check that tracking sends null for the IMEI
            /// rather than failing.
            /// </summary>
            public string GetImei() => throw new InvalidOperationException("no permission");
            public string GetSerialNumber() => "sn-1";
            public string GetManufacturer() => "maker";
            public string GetModel() => "model";
            public string GetName() => "phone";
            public string GetOsName() => "Android";
            public string GetOsVersion() => "14";
            public string GetCarrier() => "carrier";
            public string GetOpenUdid() => "ou-1";
            public bool IsWifiNetwork() => true;
            public Task<string> GetAdvertisingId() => Task.FromResult("ad-1");
        }
    }
}
