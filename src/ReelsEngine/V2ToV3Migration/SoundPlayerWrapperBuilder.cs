/*
 * Chooses the matching sound wrapper for a scene component by checking the component itself and
 * then its first child, trying the node form before the scene-object form.
 */
using  Monosyne.Components;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;
using System.Linq;

namespace ReelsEngine.V2ToV3Migration
{
    public static class SoundPlayerWrapperBuilder
    {
        /// <summary>
        /// Tests only the component's own type; unlike ToSoundWrapper, it does not look at
        /// children.
        /// </summary>
        public static bool IsValideComponent(GameComponent component)
        {
            return component is SoundPlayerNode || component is SoundPlayerSceneObject;
        }

        public static ISoundPlayerWrapper ToSoundWrapper(this GameComponent component)
        {
            // A null component short-circuits the ?. chain, so the method returns null. Children
            // after the first are never checked.
            var node = component is SoundPlayerNode ? (component as SoundPlayerNode) : (component?.GetChildren().FirstOrDefault() as SoundPlayerNode);
            
            if (node != null) return new SoundPlayerNodeWrapper(node);

            var sceneObject = component is SoundPlayerSceneObject ? (component as SoundPlayerSceneObject) : (component?.GetChildren().FirstOrDefault() as SoundPlayerSceneObject);

            if (sceneObject != null) return new SoundPlayerSceneObjectWrapper(sceneObject);

            return null;
        }

    }
}
