using ReelsEngine.Systems;

namespace TelmeRia.Slot.EnvironmentComponents
{
    /// <summary>
    /// Adds the UpdateIconSystem to the machine's reel engine: once the braking of a reel is worked out, the
    /// icons of every symbol of that reel are taken again from the icon enumerator, so that the symbols still
    /// moving into place already show the icons they stop on. It runs right after the braking calculation
    /// (update order 300), before the reels snap into place (500).
    /// </summary>
    public class UpdateIconSystemComponent : EnvironmentComponent
    {
        private UpdateIconSystem _updateIconSystem;

        public override void Initialize()
        {
            base.Initialize();
            var reelEngine = MachineEnvironment.ReelEngine;
            _updateIconSystem = new UpdateIconSystem(reelEngine.EntitiesEngine, reelEngine.IconEnumerator,
                reelEngine.ReelConfig, reelEngine.EntityComponents);
            _updateIconSystem.UpdateOrder = 310;
            _updateIconSystem.Register();
        }

        public override void Deinitialize()
        {
            _updateIconSystem?.Unregister();
            _updateIconSystem = null;
            base.Deinitialize();
        }
    }
}
