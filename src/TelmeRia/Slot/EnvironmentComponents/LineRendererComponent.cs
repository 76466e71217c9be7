/*
 * Creates the slot's line renderer: a LinesSceneObject that gets the convention's line texture
 * when one is named, is attached under the lines holder found in the slot scene, and is then
 * stored as MachineEnvironment.LineRenderObject.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelsSceneObjects;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using System;

namespace TelmeRia.Slot.EnvironmentComponents
{
    class LineRendererComponent : EnvironmentComponent
    {
        public override void ProcessEnvironment()
        {
            IResourceNameConvention resourceConvention = MachineEnvironment.SlotParams.ResourceConvention;
            LinesSceneObject curLinesRenderer = new LinesSceneObject(MachineEnvironment.Game);

            // With a null or empty texture name, no texture is loaded and the renderer keeps the
            // one it started with.
            if (!String.IsNullOrEmpty(resourceConvention.LineTexture))
            {
                curLinesRenderer.Texture = MachineEnvironment.ResourceFactory.Load<Monosyne.Graphics.Texture2D>(resourceConvention.LineTexture);
            }

            MachineEnvironment.SlotScene.BfSearch<GameComponent>(resourceConvention.LinesHolderName).AddChild(curLinesRenderer);

            // Assigned last, once the renderer is already in the scene.
            MachineEnvironment.LineRenderObject = curLinesRenderer;
        }
    }
}
