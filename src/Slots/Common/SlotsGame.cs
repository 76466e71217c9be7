using Monosyne;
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

        public SlotsGame()
        {
        }

        public SlotsGame(Monosyne.Platform.IPlatform platform) : base(platform)
        {
        }

        /// <summary>The scenes and popups on screen.</summary>
        public IComponentManager ComponentManager => _componentManager ??= new ComponentManager(this);

        /// <summary>The device's screen, as the platform's game view shows it now.</summary>
        public DeviceScreen DeviceScreen =>
            new DeviceScreen(Platform.GameView.CurrentDisplayMode.Width, Platform.GameView.CurrentDisplayMode.Height);
    }
}
