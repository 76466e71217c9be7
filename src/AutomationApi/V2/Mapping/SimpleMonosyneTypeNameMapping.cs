/*
 * Maps a source object to a scene type name: GetSceneType classifies by runtime type, and GetName
 * converts the result to a string through SceneTypeConverter.
 */
using AutomationApi.Navigator.Mapping;
using Monosyne.Scene.V2;
using Monosyne.Scene.V2.Widgets;
using Monosyne;

namespace AutomationApi.V2.Mapping
{
    class SimpleMonosyneTypeNameMapping : ISceneTypeNameMapping
    {

        public string GetName(object source)
        {
            return SceneTypeConverter.ToString(GetSceneType(source));
        }

        internal SceneType GetSceneType(object source)
        {
            // Inside this branch the first matching check wins. A type that matched several checks
            // would get the earliest category, for example Button before Text.
            if (source is SceneObject)
            {
                if (source is AbstractButton)
                    return SceneType.Button;

                if (source is SoundModelSceneObject)
                    return SceneType.Sound;

                if (source is AbstractTextEdit)
                    return SceneType.TextEdit;

                if (source is AbstractTextRendererSceneObject)
                    return SceneType.Text;

                if (source is VideoFrameSceneObject)
                    return SceneType.Video;

                if (source is SpriteRendererSceneObject || source is TextureRendererSceneObject ||
                         source is RenderTargetSceneObject ||
                         source is Blur2SceneObject || source is Glow2SceneObject)
                    return SceneType.Image;
                
                if (source is ParticleSceneObject)
                    return SceneType.Particles;

                // Any scene object that matches none of the listed types.
                return SceneType.Other;
            }
                
            if (source is Game)
                return SceneType.Game;

            // null and any object that is neither a scene object nor a game fall through to
            // Undefined, because is evaluates to false for null.
            return SceneType.Undefined;
        }

    }
}
