using System;
using System.Globalization;
using System.Threading.Tasks;
using Facebook.Common;
using Monosyne.Components;
using OneConnect;
using Slots.Common.Analytics.EventStreaming.Loading;
using Slots.Common.Authentication.Flow;
using Slots.Common.Authentication.Model;
using Slots.Common.DeepLinks;
using Slots.Common.DeviceInfo;
using Slots.Common.Scene.Components;
using Slots.Common.Screen;
using Slots.Common.StagesBase;
using UserService;
using UserService.API.Login.Models;
using UserService.Authorization;
using UserService.Login;
using UserService.Registration.Facebook.AccessToken;
using UserService.Registration.Standalone;
using XLog;
using ZALVETIA.Common.UserInterface;

namespace ZALVETIA.Common.Stages
{
    /// <summary>
    /// The first stage: shows the login screen (its splash, then its loading progress while the stage logs in), tells
    /// the user service which client this is and logs in: with a saved session, by refreshing it, without asking;
    /// otherwise (a first launch, a log out, a refused session) the screen asks how, and the stage logs in with the
    /// credential the player picks (guest: the device's standalone user; Facebook: the Facebook SDK's sign-in), asking
    /// again when the sign-in or the login fails. Then it fetches the current user and records the login in the event
    /// stream. Leaving the stage takes the screen away.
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
        private readonly IAuthorizationContextProvider _authorization;
        private readonly IFacebook _facebook;
        private readonly IOneConnect _oneConnect;
        private readonly IComponentManager _componentManager;
        private readonly LoginScreen _loginScreen;

        public LoginStage(IViewContext screen, IUserServiceFacade userService, ClientInfo clientInfo,
            ILantavexDeviceInfo deviceInfo, IDeepLinkHandler deepLinkHandler, IPlatformLoginTracking loginTracking,
            LoadingFunnelIdProvider funnelIdProvider, LoginTrackingBaseParams loginTrackingBaseParams,
            IAuthorizationContextProvider authorization, IFacebook facebook, IOneConnect oneConnect,
            IComponentManager componentManager, IUiControlFactory uiControlFactory)
            : base(screen)
        {
            _userService = userService;
            _clientInfo = clientInfo;
            _deviceInfo = deviceInfo;
            _deepLinkHandler = deepLinkHandler;
            _loginTracking = loginTracking;
            _funnelIdProvider = funnelIdProvider;
            _loginTrackingBaseParams = loginTrackingBaseParams;
            _authorization = authorization;
            _facebook = facebook;
            _oneConnect = oneConnect;
            _componentManager = componentManager;
            _loginScreen = uiControlFactory.CreateAndInitialize<LoginScreen>();
        }

        /// <summary>The logged-in user, once the stage is done.</summary>
        public UserResponse User { get; private set; }

        /// <summary>
        /// The credential the stage logged in with, which deleting the account (the logout) takes; for a saved
        /// session, the guest's (the parts delete only a standalone account), else none.
        /// </summary>
        public IAuthenticator Authenticator { get; private set; }

        public override async Task EnterAsync()
        {
            _componentManager.Add(_loginScreen, new ComponentOption());
            _loginScreen.Container_Splash();
            // The Android build signs in through OneConnect too (AndroidOneConnectModule); it has no Apple sign-in.
            _loginScreen.SetOneConnectLogin(true);

            var link = _deepLinkHandler.LastLink;
            _clientInfo.ClientVersion = _deviceInfo.ApplicationVersion;
            _clientInfo.ClientLanguage = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
            _clientInfo.PlatformType = _deviceInfo.UserServicePlatform;
            _clientInfo.MarketType = _deviceInfo.MarketType;
            _clientInfo.ContainerType = NativeContainerType;
            _clientInfo.MacAddress = _deviceInfo.MacAddress;
            _clientInfo.AppsflyerId = _loginTrackingBaseParams.AppFlyerId;
            _clientInfo.Link = new DeepLink { Url = link?.Link, Type = (link?.LinkType ?? LinkType.Unknown).ToString() };

            var state = await ReloginAsync();
            var firstRegistration = false;
            while (state == null)
            {
                var credentialType = await _loginScreen.LoginPromptAsync(LoginScreenMode.Login);
                try
                {
                    var picked = new AuthenticationState { CredentialType = credentialType };
                    Authenticator = await SignInAsync(picked);
                    await _loginScreen.SetMode(LoginScreenMode.Loading);
                    Log.Info($"Logging in as a {Authenticator.ClientType} {credentialType.ToString().ToLowerInvariant()}");
                    firstRegistration = await _userService.Login(Authenticator, StageCancellationToken);
                    state = picked;
                }
                catch (Exception e) when (!StageCancellationToken.IsCancellationRequested)
                {
                    Log.Warn($"The {credentialType} login failed; asking again", e);
                }
            }

            await _loginScreen.Advance(0.5f);
            User = await _userService.GetUserInfoAsync(StageCancellationToken);
            _loginTracking.LoginTracking(state, _funnelIdProvider.FunnelId, _clientInfo.Link.Type, _clientInfo.Link.Url);
            await _loginScreen.Advance(1);
            Log.Info($"Logged in: user {User.userId}, session {User.sessionId}{(firstRegistration ? ", first registration" : string.Empty)}");
        }

        public override void Exit()
        {
            base.Exit();
            _componentManager.Remove(_loginScreen, ComponentRemoveMode.Dispose);
        }

        /// <summary>
        /// Refreshes the saved session, if any; the login's state, or null when there is none or the user service
        /// refuses it (it is dropped then).
        /// </summary>
        private async Task<AuthenticationState> ReloginAsync()
        {
            var saved = _authorization.AuthorizationContext;
            if (saved.RefreshToken?.Value == null) return null;

            await _loginScreen.SetMode(LoginScreenMode.Loading);
            var clientType = saved.ClientType;
            Log.Info($"Logging in as a {clientType} with the saved session");
            try
            {
                await _userService.ReloginAsync(StageCancellationToken);
            }
            catch (LoginFailedException e)
            {
                Log.Warn("The saved session was refused", e);
                return null;
            }

            var guest = clientType == _deviceInfo.StandaloneClientType.ToString();
            Authenticator = guest ? new StandaloneUserAuthenticator(clientType) : null;
            return new AuthenticationState
            {
                CredentialType = guest ? CredentialType.Guest
                    : clientType == _deviceInfo.OneConnectClientType.ToString() ? CredentialType.OneConnect : CredentialType.Facebook,
            };
        }

        /// <summary>
        /// Signs the player in with the picked kind of credential and gives the user service's credential for it.
        /// </summary>
        private async Task<IAuthenticator> SignInAsync(AuthenticationState state)
        {
            switch (state.CredentialType)
            {
                case CredentialType.Guest:
                    return new StandaloneUserAuthenticator(_deviceInfo.StandaloneClientType.ToString());
                case CredentialType.Facebook:
                    var user = await _facebook.Authenticate();
                    state.CredentialId = user.Id;
                    return new FacebookAccessToken(_deviceInfo.SocialNetworkClientType.ToString(), user.AccessToken.Token);
                case CredentialType.OneConnect:
                    await _oneConnect.Authenticate();
                    throw new NotSupportedException("The user service has no OneConnect login");
                default:
                    throw new NotSupportedException($"No {state.CredentialType} sign-in on this platform");
            }
        }
    }
}
