using Monosyne.Scene.V3;

namespace Slots.Common.Utils.Machines
{
    /// <summary>
    /// Helpers of the machines for V3 scenes.
    /// </summary>
    public static class UtilsV3
    {
        /// <summary>The node itself when it plays sound, else the first sound player under it, or null.</summary>
        public static SoundPlayerNode GetSound(AbstractNode node) => node.GetSound();

        /// <summary>The sound named id in the scene.</summary>
        public static SoundPlayerNode FindSound(AbstractNode scene, string id) => scene.FindSound(id);
    }
}
