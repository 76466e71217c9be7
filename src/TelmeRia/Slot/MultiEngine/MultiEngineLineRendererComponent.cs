using System;
using System.Collections.ObjectModel;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// One pay-line renderer per engine of a multi-engine machine, each under that engine's own lines holder
    /// (the engine's LinesHolderName formatted with the engine index). They are published as
    /// MultiLinesRenderObjects; the machine's LineRenderObject is the one of engine 0.
    /// </summary>
    class MultiEngineLineRendererComponent : LineRendererComponent
    {
        public override void ProcessEnvironment()
        {
            var environment = (MultiEngineMachineEnvironment)MachineEnvironment;
            var renderers = new IReelsLinesObject[environment.EnginesCount];
            for (var engineIndex = 0; engineIndex < renderers.Length; engineIndex++)
            {
                var resourceConvention = environment.MultiSlotParams.Params[engineIndex].ResourceConvention;
                var linesRenderer = new LinesSceneObject(environment.Game);
                if (!String.IsNullOrEmpty(resourceConvention.LineTexture))
                    linesRenderer.Texture = environment.ResourceFactory.Load<Monosyne.Graphics.Texture2D>(resourceConvention.LineTexture);

                GetLinesHolder(environment, engineIndex).AddChild(linesRenderer);
                renderers[engineIndex] = linesRenderer;
            }

            environment.MultiLinesRenderObjects = new ReadOnlyCollection<IReelsLinesObject>(renderers);
            environment.LineRenderObject = renderers[0];
        }

        protected virtual GameComponent GetLinesHolder(MultiEngineMachineEnvironment environment, int engineIndex)
        {
            var holderName = environment.MultiSlotParams.Params[engineIndex].ResourceConvention.LinesHolderName;
            return environment.SlotScene.BfSearch<GameComponent>(string.Format(holderName, engineIndex));
        }
    }
}
