using Monosyne;
using Slots.Common.Scene.Components;

namespace Slots.Common
{
    /// <summary>
    /// The game object of the slot application.
    /// </summary>
    public class SlotsGame : Game
    {
        private ComponentManager _componentManager;

        /// <summary>The scenes and popups on screen.</summary>
        public IComponentManager ComponentManager => _componentManager ??= new ComponentManager(this);
    }
}
