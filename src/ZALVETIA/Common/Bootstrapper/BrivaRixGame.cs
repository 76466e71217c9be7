using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Monosyne.Platform;
using Slots.Common;
using UserService;
using ZALVETIA.Common.Stages;
using ZALVETIA.Common.Utils;
using XLog;

namespace ZALVETIA.Common.Bootstrapper
{
    /// <summary>
    /// The app's game: when the engine initializes it, the bootstrapper builds the container,
    /// Initialized is raised, then the stage manager takes the game through its stages: login, then the lobby.
    /// </summary>
    public class BrivaRixGame : SlotsGame
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(BrivaRixGame));

        private readonly BootstrapperBase _bootstrapper;
        private LoginStage _login;

        public BrivaRixGame(IPlatform platform, BootstrapperBase bootstrapper, IApplicationExit applicationExit)
            : base(platform)
        {
            _bootstrapper = bootstrapper;
            ApplicationExit = applicationExit;
        }

        public event Action Initialized;

        public IApplicationExit ApplicationExit { get; }

        protected override void Initialize()
        {
            base.Initialize();
            _bootstrapper.Run(this);
            Initialized?.Invoke();
            StartStages();
        }

        /// <summary>
        /// The player's log out, which in the user service deletes the account (038's DefaultLogoutFlow): the
        /// account the login stage logged in with is deleted, then the game goes through its stages again from the
        /// login, which asks how to log in. A deletion that fails (a Facebook login, for which the user service holds no
        /// delete strategy, or the server's refusal) leaves the session in place, as the logout flow says.
        /// </summary>
        public async Task LogoutAsync()
        {
            try
            {
                await _bootstrapper.Container.Resolve<IUserServiceFacade>().DeleteAccount(_login.Authenticator, CancellationToken.None);
            }
            catch (Exception e)
            {
                Log.Error("The account was not deleted; the session stays", e);
                return;
            }
            await RunStagesAsync();
        }

        /// <summary>
        /// Runs on the game thread; a stage that fails ends in the frame loop, as the game's other errors do.
        /// </summary>
        private async void StartStages()
        {
            await RunStagesAsync();
        }

        private async Task RunStagesAsync()
        {
            var container = _bootstrapper.Container;
            var stageManager = container.Resolve<IStageManager>();
            _login = container.Resolve<LoginStage>();
            await stageManager.GoToAsync(_login);
            await stageManager.GoToAsync(container.Resolve<LobbyStage>());
        }
    }
}
