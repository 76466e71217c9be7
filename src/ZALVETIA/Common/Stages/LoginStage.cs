using System.Globalization;
using System.Threading.Tasks;
using Slots.Common.Analytics.EventStreaming.Loading;
using Slots.Common.Authentication.Flow;
using Slots.Common.Authentication.Model;
using Slots.Common.DeepLinks;
using Slots.Common.DeviceInfo;
using Slots.Common.StagesBase;
using UserService;
using UserService.API.Login.Models;
using UserService.Registration.Standalone;
using XLog;

namespace ZALVETIA.Common.Stages
{
    /// <summary>
    /// The first stage: tells the user service which client this is, logs the device in as its standalone
    /// (guest) user through the user service's login flow (the saved session, else registration and login),
    /// then fetches the current user and records the login in the event stream.
    /// </summary>
    public class LoginStage : StageBase
    {
        /// <summary>The app runs natively, not inside a web container.</summary>
        public const string NativeContainerType = "native";

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(LoginStage));

        private readonly IUserServiceFacade _userService;
        private readonly ClientInfo _clientInfo;
        private readonly ILantavexDeviceInfo _deviceInfo;
        private readonly IDeepLinkHandler _deepLinkHandler;
        private readonly IPlatformLoginTracking _loginTracking;
        private readonly LoadingFunnelIdProvider _funnelIdProvider;
        private readonly LoginTrackingBaseParams _loginTrackingBaseParams;

        public LoginStage(IViewContext screen, IUserServiceFacade userService, ClientInfo clientInfo,
            ILantavexDeviceInfo deviceInfo, IDeepLinkHandler deepLinkHandler, IPlatformLoginTracking loginTracking,
            LoadingFunnelIdProvider funnelIdProvider, LoginTrackingBaseParams loginTrackingBaseParams)
            : base(screen)
        {
            _userService = userService;
            _clientInfo = clientInfo;
            _deviceInfo = deviceInfo;
            _deepLinkHandler = deepLinkHandler;
            _loginTracking = loginTracking;
            _funnelIdProvider = funnelIdProvider;
            _loginTrackingBaseParams = loginTrackingBaseParams;
        }

        /// <summary>The logged-in user, once the stage is done.</summary>
        public UserResponse User { get; private set; }

        public override async Task EnterAsync()
        {
            var link = _deepLinkHandler.LastLink;
            _clientInfo.ClientVersion = _deviceInfo.ApplicationVersion;
            _clientInfo.ClientLanguage = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
            _clientInfo.PlatformType = _deviceInfo.UserServicePlatform;
            _clientInfo.MarketType = _deviceInfo.MarketType;
            _clientInfo.ContainerType = NativeContainerType;
            _clientInfo.MacAddress = _deviceInfo.MacAddress;
            _clientInfo.AppsflyerId = _loginTrackingBaseParams.AppFlyerId;
            _clientInfo.Link = new DeepLink { Url = link?.Link, Type = (link?.LinkType ?? LinkType.Unknown).ToString() };

            var clientType = _deviceInfo.StandaloneClientType.ToString();
            Log.Info($"Logging in as a {clientType} guest");
            var firstRegistration = await _userService.Login(new StandaloneUserAuthenticator(clientType), StageCancellationToken);
            User = await _userService.GetUserInfoAsync(StageCancellationToken);
            _loginTracking.LoginTracking(new AuthenticationState { CredentialType = CredentialType.Guest },
                _funnelIdProvider.FunnelId, _clientInfo.Link.Type, _clientInfo.Link.Url);
            Log.Info($"Logged in: user {User.userId}, session {User.sessionId}{(firstRegistration ? ", first registration" : string.Empty)}");
        }
    }
}
