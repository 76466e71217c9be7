using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Components;
using Slots.Common.Screen;

namespace Slots.Common
{
    /// <summary>
    /// The game object of the slot application.
    /// </summary>
    public class SlotsGame : Game
    {
        private ComponentManager _componentManager;
        private ScreenManager _screenManager;

        public SlotsGame()
        {
        }

        public SlotsGame(Monosyne.Platform.IPlatform platform) : base(platform)
        {
        }

        /// <summary>The scenes and popups on screen.</summary>
        public IComponentManager ComponentManager => _componentManager ??= new ComponentManager(this);

        /// <summary>A scene or popup under an opaque one, which takes its input.</summary>
        public override bool IsCovered(GameComponent component) =>
            component is AbstractNode node && ComponentManager.IsCovered(node);

        /// <summary>The device's screen, as the platform's game view shows it now.</summary>
        public DeviceScreen DeviceScreen =>
            new DeviceScreen(Platform.GameView.CurrentDisplayMode.Width, Platform.GameView.CurrentDisplayMode.Height);

        /// <summary>
        /// The screen's projection and orientation, made from the platform's game view the first time it is
        /// asked for: a screen wider than high is landscape.
        /// </summary>
        public ScreenManager ScreenManager
        {
            get
            {
                if (_screenManager != null) return _screenManager;
                var mode = Platform.GameView.CurrentDisplayMode;
                return _screenManager = new ScreenManager(new Size(mode.Width, mode.Height),
                    mode.Width >= mode.Height ? GameOrientation.Landscape : GameOrientation.Portrait);
            }
        }
    }
}
