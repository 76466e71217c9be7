using System.Linq;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;

namespace Slots.Common.Utils.Machines
{
    /// <summary>
    /// The machines' sounds are nodes of the sound scene: a sound player, or a node holding one.
    /// </summary>
    public static class SoundNodeExtensions
    {
        /// <summary>The node itself when it plays sound, else the first sound player under it, or null. Generic, so
        /// that where the engine's own GetSound is in scope too, the engine's is taken.</summary>
        public static SoundPlayerNode GetSound<T>(this T node) where T : AbstractNode
        {
            return node as SoundPlayerNode ?? node?.Descendants().OfType<SoundPlayerNode>().FirstOrDefault();
        }

        /// <summary>The sound named id in the container.</summary>
        public static SoundPlayerNode FindSound(this AbstractNode container, string id)
        {
            return container.FindById<AbstractNode>(id).GetSound();
        }

        /// <summary>An action that starts the sound and ends at once, for sequences of animations.</summary>
        public static AbstractIntervalAction GetPlaySoundAnimation(this SoundPlayerNode sound)
        {
            return new FuncIntervalAction(() => sound.Play());
        }
    }
}
