using System;
using Autofac;
using Monosyne.Platform;
using Slots.Common;
using ZALVETIA.Common.Stages;
using ZALVETIA.Common.Utils;

namespace ZALVETIA.Common.Bootstrapper
{
    /// <summary>
    /// The app's game: when the engine initializes it, the bootstrapper builds the container,
    /// Initialized is raised, then the stage manager takes the game through its stages: login, then the lobby.
    /// </summary>
    public class BrivaRixGame : SlotsGame
    {
        private readonly BootstrapperBase _bootstrapper;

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
            RunStages();
        }

        /// <summary>
        /// Runs on the game thread; a stage that fails ends in the frame loop, as the game's other errors do.
        /// </summary>
        private async void RunStages()
        {
            var container = _bootstrapper.Container;
            var stageManager = container.Resolve<IStageManager>();
            await stageManager.GoToAsync(container.Resolve<LoginStage>());
            await stageManager.GoToAsync(container.Resolve<LobbyStage>());
        }
    }
}
