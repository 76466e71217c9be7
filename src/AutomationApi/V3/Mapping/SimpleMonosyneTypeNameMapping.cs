/*
 * Classifies any object into a SceneType by runtime type tests and returns that category's string
 * form from SceneTypeConverter. The game gets its own category. Objects that are neither the game
 * nor a scene node become Undefined. Scene nodes are tested against buttons, sound, text, text
 * editing, video, images and particles in a fixed order, and the first match wins. A node that
 * matches none of these becomes Other.
 */
using System;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using AutomationApi.API.Ext;
using AutomationApi.Navigator.Mapping;

namespace AutomationApi.V3.Mapping
{
    internal class SimpleMonosyneTypeNameMapping : ISceneTypeNameMapping
    {
        public string GetName(object source)
        {
            return SceneTypeConverter.ToString(GetSceneType(source));
        }

        internal SceneType GetSceneType(object source)
        {
            if (source is Monosyne.Game)
            {
                return SceneType.Game;
            }
            if (source is AbstractNode)
            {
                if (source is AbstractButtonNode)
                    return SceneType.Button;
                if (source is SoundPlayerNode ||
                    source is SoundModelNode)
                    return SceneType.Sound;
                if (source is AbstractTextRendererNode)
                    return SceneType.Text;
                // Generic text editors are recognised through their open generic definition,
                // because is cannot test a type with unbound parameters.
                if (source is AbstractTextEditNode ||
                    source.GetType().IsSubclassOfRawGeneric(_abstractTextEditorNodeType))
                    return SceneType.TextEdit;
                if (source is VideoFrameNode)
                    return SceneType.Video;
                if (source is SpriteRendererNode ||
                    source is TextureRendererNode ||
                    source is RenderTargetNode)
                    return SceneType.Image;
                if (source is ParticleRendererNode)
                    return SceneType.Particles;
                // Any node type not listed above, including containers and plain groups, falls
                // here.
                return SceneType.Other;
            }
            return SceneType.Undefined;
        }

        private readonly Type _abstractTextEditorNodeType = typeof (AbstractTextEditorNode<,>);
    }
}
