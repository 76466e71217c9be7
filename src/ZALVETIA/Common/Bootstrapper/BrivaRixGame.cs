using System;
using Monosyne;
using Monosyne.Platform;
using ZALVETIA.Common.Utils;

namespace ZALVETIA.Common.Bootstrapper
{
    /// <summary>
    /// The app's game: when the engine initializes it, the bootstrapper builds the container,
    /// then Initialized is raised.
    /// </summary>
    public class BrivaRixGame : Game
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
        }
    }
}
